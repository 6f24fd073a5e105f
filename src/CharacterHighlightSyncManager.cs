/*
 * Fills the target input field with a highlight overlay made from the source field's text. The
 * overlay is rebuilt whenever the source text changes. Update also rebuilds it once when the line
 * number stored in the shared Methods component changes, so a line set through HighlightErrorLine
 * shows on the next frame.
 */
using TMPro;
using UnityEngine;
using Utilities;

public class CharacterHighlightSyncManager : MonoBehaviour
{
    public TMP_InputField InputFieldToSync;
    public TMP_InputField InputFieldSource;
    private Methods Methods;
    private string HighlightColor;
    private int previousLineHighlighted = 0;

    void Start()
    {
        // The color is chosen by the GameObject's name, so renaming the object switches it to the
        // code-text color.
        HighlightColor = gameObject.name == "Number Field Highlight" ? Constants.LineNumberNormalHighlightColor : Constants.CodeTextNormalHighlightColor;
        InputFieldSource.onValueChanged.AddListener(delegate { OnInputValueChanged(InputFieldSource.text); });
        Methods = GameObject.FindGameObjectWithTag("GUI").GetComponent<Methods>();
    }

    private void OnInputValueChanged(string str)
    {
        InputFieldToSync.text = Methods.GenerateHighlightedBasedOnSetLineNumber(str, HighlightColor);
    }

    public void HighlightErrorLine(int LineNumber)
    {
        Methods.SetCharHighlightedLineNumber(LineNumber);
    }

    void Update()
    {
        if (previousLineHighlighted != Methods.GetCharacterHighlightedLineNumber())
        {
            previousLineHighlighted = Methods.GetCharacterHighlightedLineNumber();

            InputFieldToSync.text = Methods.GenerateHighlightedBasedOnSetLineNumber(InputFieldSource.text , HighlightColor);
        }
    }
}
