/*
 * Click action for the next button. It records "Next Button" as the executed button, which
 * LinearHighlightManager reads to pick the line to fade. It then advances the highlight through
 * Methods and realigns the code view scroll.
 */
using UnityEngine;
using Utilities;
using TMPro;

public class NextButtonHandler : MonoBehaviour, IButtonHandler
{
    private Methods Methods;
    private HighlightScrollSyncFixer HighlightScrollSyncFixer;

    public void Execute()
    {
        Methods.SetExecutedButton("Next Button");
        Methods.HighlightNext();
        HighlightScrollSyncFixer.FixHighlightScrollSync();
    }

    void Start()
    {
        Methods = GameObject.FindGameObjectWithTag("GUI").GetComponent<Methods>();
        HighlightScrollSyncFixer = GameObject.FindGameObjectWithTag("Code InputField").GetComponent<HighlightScrollSyncFixer>();
    }

    void Update()
    {

    }
}
