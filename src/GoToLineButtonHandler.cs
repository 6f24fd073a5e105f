/*
 * Moves the line highlight to the number typed in the go-to-line field. Execute first asks
 * GoToLineErrorLineManager whether to go ahead. It then marks the highlight as not coming from a
 * notification, sets the line through Methods and realigns the code view with
 * HighlightScrollSyncFixer.
 */
using TMPro;
using UnityEngine;
using Utilities;

public class GoToLineButtonHandler : MonoBehaviour, IButtonHandler
{
    private GoToLineErrorLineManager GoToLineErrorLineManager;
    private TMP_InputField goToLineInputField;
    private Methods Methods;
    private HighlightScrollSyncFixer HighlightScrollSyncFixer;

    public void Execute()
    {

        // The manager call comes first in the &&, so it runs on every click even when the field is
        // empty. int.Parse throws on text that is not a whole number.
        if (GoToLineErrorLineManager.NotifyNewGoToLineClick() && goToLineInputField.text != "") {
            Methods.SetIsFromNotificationHighlight(false);
            Methods.SetCurrentLinearlyHighlightedNumber(int.Parse(goToLineInputField.text));
            HighlightScrollSyncFixer.FixHighlightScrollSync();

        }
    }

void Start()
    {
        goToLineInputField = GameObject.FindWithTag("Go To Line InputField").GetComponent<TMP_InputField>();
        GoToLineErrorLineManager = GameObject.FindWithTag("Error Line InputField").GetComponent<GoToLineErrorLineManager>();
        Methods = GameObject.FindGameObjectWithTag("GUI").GetComponent<Methods>();
        HighlightScrollSyncFixer = GameObject.FindGameObjectWithTag("Code InputField").GetComponent<HighlightScrollSyncFixer>();
    }
}
