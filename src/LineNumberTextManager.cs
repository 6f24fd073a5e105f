/*
 * Keeps the line-number field in step with the number of lines in the code field. On each code
 * change it recounts the entries already in the number field and appends one entry while Enter or
 * Return is held. FixLineNumbers then removes or appends entries until the count matches the
 * code's newline count. Numbers from 100 up are written as XX.
 */
using TMPro;
using UnityEngine;
using Utilities;

public class LineNumberTextManager : MonoBehaviour
{
    public TMP_InputField lineNumberInputField;
    public TMP_InputField codeInputField;
    private int actualLineCount;
    private int lastLineNumberFromText = 0; //index 1 base, so 0 intializern
    private Methods Methods;

    void Start()
    {
        Methods = GameObject.FindGameObjectWithTag("GUI").GetComponent<Methods>();
        lastLineNumberFromText = Methods.GetNewlineCount(lineNumberInputField.text);
        codeInputField.onValueChanged.AddListener(delegate { OnInputValueChanged(codeInputField.text); });
    }

    public void FixLineNumbers()
    {
        actualLineCount = Methods.GetNewlineCount(codeInputField.text);

        // Removes one "\n" plus number from the end for each surplus entry. Entries from 10 up are
        // cut as a fixed three characters, which matches both two-digit numbers and the XX
        // placeholder.
        if (lastLineNumberFromText > actualLineCount)
        {
            while (lastLineNumberFromText > actualLineCount)
            {
                if (lastLineNumberFromText-- < 10)
                {
                    lineNumberInputField.text = lineNumberInputField.text.Substring(0, lineNumberInputField.text.Length - string.Format("\n{0}", lastLineNumberFromText).Length);
                }
                else
                {
                    lineNumberInputField.text = lineNumberInputField.text.Substring(0, lineNumberInputField.text.Length - "\nXX".Length);
                }
            }
        }

        else if (lastLineNumberFromText < actualLineCount)
        {
            while (lastLineNumberFromText < actualLineCount)
            {
                if (++lastLineNumberFromText < 100)
                {
                    lineNumberInputField.text += string.Format("\n{0}", lastLineNumberFromText);
                }
                else
                {
                    lineNumberInputField.text += "\nXX";
                }
            }
        }
    }

    private void OnInputValueChanged(string str)
    {
        lastLineNumberFromText = Methods.GetNewlineCount(lineNumberInputField.text);

        // Holding Enter or Return adds a number at once, before FixLineNumbers reconciles the
        // count.
        if (Input.GetKey(KeyCode.KeypadEnter) || Input.GetKey(KeyCode.Return))
        {
            if (++lastLineNumberFromText < 100)
            {
                lineNumberInputField.text += string.Format("\n{0}", lastLineNumberFromText);
            }
            else
            {
                lineNumberInputField.text += "\nXX";
            }
        }

        FixLineNumbers();
    }
}
