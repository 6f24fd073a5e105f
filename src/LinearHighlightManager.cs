/*
 * Draws a fading line highlight into an input field as rich text, with one output line per code
 * line. Each frame, Update compares the highlighted line from Methods with the last one seen. On a
 * change it resets the opacities and rebuilds the overlay, then keeps rebuilding while the
 * opacities are still fading. GenerateFillerString raises the current line's opacity, or for
 * notification highlights lowers it slowly, and lowers the previous line's opacity.
 */
using TMPro;
using UnityEngine;
using Utilities;

public class LinearHighlightManager : MonoBehaviour
{
    public TMP_InputField InputFieldToPutTextTo;

    private int previousLineHighlighted = 0;
    private int PreviouslySelectedLine = 0;

    /// <summary>
    /// Opacities are two-digit hex strings placed between the markup parts. Update treats
    /// MinOpacityString and MaxOpacityString as the end points it waits for.
    /// </summary>
    private string PreviouslySelectedLineOpacity = "ad";
    private string CurrentlySelectedLineOpacity = "ad";

    private int lineCounter;
    private int CurrentLineCount;

    private const string NumberFieldType = "Number Field Highlight";
    private Methods Methods;
    private string HighlightColor;
    private string ret_val;

    private string MaxOpacityString = "ad"; 
    private string MinOpacityString = "00"; 


    void Start()
    {
        HighlightColor = gameObject.name == NumberFieldType ? Constants.LineNumberNormalHighlightColor : Constants.CodeTextNormalHighlightColor;
        Methods = GameObject.FindGameObjectWithTag("GUI").GetComponent<Methods>();
    }

    private string GenerateFillerString(string type, int selectedLine, string ButtonSource)
    {
        lineCounter = 0;
        CurrentLineCount = Methods.GetCurrentLineCount();

        PreviouslySelectedLine = selectedLine + (ButtonSource == "Previous Button" ? 1 : -1);

        ret_val = "";

        // Counts 1 through CurrentLineCount inclusive and appends one newline per line, so overlay
        // lines line up with code lines. With 0 lines the result is empty.
        while (++lineCounter < CurrentLineCount + 1)
        {
            if (lineCounter == selectedLine)
            {
                // A notification highlight fades the selected line out slowly instead of fading it
                // in.
                if (Methods.GetIsFromNotificationHighlight())
                {
                    CurrentlySelectedLineOpacity = Methods.DecrementHexadecimalValueSlowly(CurrentlySelectedLineOpacity);
                }
                else
                {
                    CurrentlySelectedLineOpacity = Methods.IncrementHexadecimalValue(CurrentlySelectedLineOpacity);
                }

                if (type == NumberFieldType)
                {
                    ret_val += Constants.LineHighlightInvisibleMarkdownTextPart1 + CurrentlySelectedLineOpacity + Constants.LineHighlightInvisibleMarkdownTextPart2 + "\n";
                }
                else
                {
                    ret_val += Constants.CodeHighlightInvisibleMarkdownTextPart1 + CurrentlySelectedLineOpacity + Constants.CodeHighlightInvisibleMarkdownTextPart2 + "\n";
                }

            }

            else if (lineCounter == PreviouslySelectedLine)
            {
                // For notification highlights the previous line is left blank rather than faded.
                if (Methods.GetIsFromNotificationHighlight()) {
                    ret_val += "\n";
                }
                else
                {
                    PreviouslySelectedLineOpacity = Methods.DecrementHexadecimalValue(PreviouslySelectedLineOpacity);
                    if (type == NumberFieldType)
                    {
                        ret_val += Constants.LineHighlightInvisibleMarkdownTextPart1 + PreviouslySelectedLineOpacity + Constants.LineHighlightInvisibleMarkdownTextPart2 + "\n";
                    }
                    else
                    {
                        ret_val += Constants.CodeHighlightInvisibleMarkdownTextPart1 + PreviouslySelectedLineOpacity + Constants.CodeHighlightInvisibleMarkdownTextPart2 + "\n";
                    }
                }
            }
            else
            {
                ret_val += "\n";
            }

        }

        return ret_val;
    }

    void Update()
    {
        /* notif case */
        if (Methods.GetIsFromNotificationHighlight())
        {
            // A notification click sets a switch, so the overlay restarts at full opacity even
            // when the line number is unchanged. The switch is cleared here once it has been used.
            if (previousLineHighlighted != Methods.GetLinearlyHighlightedLineNumber() || Methods.GetNotificationClickSwitch())
            {
                previousLineHighlighted = Methods.GetLinearlyHighlightedLineNumber();

                Methods.SetNotificationClickSwitch(false);
                PreviouslySelectedLineOpacity = MaxOpacityString;
                CurrentlySelectedLineOpacity = MaxOpacityString;

                InputFieldToPutTextTo.text = GenerateFillerString(gameObject.name, Methods.GetCurrentLinearlyHighlightedLineNumber(), Methods.GetExecutedButton());
            }

            // Rebuilds every frame while the current opacity differs from MinOpacityString, and
            // each rebuild steps it again.
            if (CurrentlySelectedLineOpacity != MinOpacityString)
            {
                InputFieldToPutTextTo.text = GenerateFillerString(gameObject.name, Methods.GetCurrentLinearlyHighlightedLineNumber(), Methods.GetExecutedButton());
            }
        }

        else
        {
            if (previousLineHighlighted != Methods.GetLinearlyHighlightedLineNumber())
            {
                previousLineHighlighted = Methods.GetLinearlyHighlightedLineNumber();

                // update previously selected color
                PreviouslySelectedLineOpacity = CurrentlySelectedLineOpacity;
                CurrentlySelectedLineOpacity = MaxOpacityString;

                InputFieldToPutTextTo.text = GenerateFillerString(gameObject.name, Methods.GetCurrentLinearlyHighlightedLineNumber(), Methods.GetExecutedButton());
            }

            // Rebuilds until the current line is at full opacity and the previous line is at zero.
            // Each rebuild steps both, so the fade advances once per frame.
            if (CurrentlySelectedLineOpacity != MaxOpacityString || PreviouslySelectedLineOpacity != MinOpacityString)
            {
                InputFieldToPutTextTo.text = GenerateFillerString(gameObject.name, Methods.GetCurrentLinearlyHighlightedLineNumber(), Methods.GetExecutedButton());
            }

        }

    }
}
