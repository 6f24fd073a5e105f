/*
 * Shows a status line for the code field in the notification field. Whenever the code text changes
 * or the caret moves, PerformCharacterCountCheck scans the text. If a line exceeds the character
 * limit, it shows an error for the first such line and marks it for character highlighting.
 * Otherwise it shows the caret line's count and clears that mark. The reported line is kept in a
 * static field that NotificationClickHandler reads.
 */
using System;
using TMPro;
using UnityEngine;
using Utilities;

public class NotificationManager : MonoBehaviour
{
    public TMP_InputField notificationInputField;
    public TMP_InputField codeInputField;

    private static readonly int HasError = 1;

    private int tempCharCount; // just a temp placeholder
    private int tempLineCount; // just a temp placeholder
    private int previousCaretPosition;
    /// <summary>
    /// Static, so every instance shares one value.
    /// </summary>
    private static int currentNotificationLineNumber = 0;

    private int[] tempArr;
    private Methods Methods;

    public int GetCurrentNotificationLineNumber
    {
        get
        {
            return currentNotificationLineNumber;
        }
    }

    void Start()
    {
        Methods = GameObject.FindGameObjectWithTag("GUI").GetComponent<Methods>();
        codeInputField.onValueChanged.AddListener(delegate { OnInputValueChanged(codeInputField.text); });
        previousCaretPosition = codeInputField.caretPosition;
    }

    /// <summary>
    /// Returns [flag, 1-based line, length]. The scan stops at the newline that ends the first line
    /// longer than CodesAreaCharLimit, so the length is that whole line's count. With a limit of 80
    /// and lines of 10 and 90 characters it returns [1, 2, 90]. With no such line it returns [0, 0,
    /// 0].
    /// </summary>
    private int[] DetectCharLimitError(string str)
    {
        int[] ret_arr = new int[3]; // first is error flag, second is line number, third is char count
        this.tempCharCount = tempLineCount = 0;

        foreach (char i in str)
        {
            if (i == '\n')
            {
                if (ret_arr[0] == HasError) break;
                this.tempCharCount = 0;
                tempLineCount++;
            }
            else if (++tempCharCount > Constants.CodesAreaCharLimit)
            {
                ret_arr[0] = HasError;
                ret_arr[1] = tempLineCount + 1;
            }

        }

        if (ret_arr[0] == HasError)
        {
            ret_arr[2] = tempCharCount;
        }

        return ret_arr;
    }

    private void OnInputValueChanged(string str)
    {
        PerformCharacterCountCheck(str);

    }

    private void PerformCharacterCountCheck(string str)
    {
        tempArr = DetectCharLimitError(str);
        if (tempArr[0] == HasError)
        {
            notificationInputField.text =
                string.Format(
                    "<color={0}>[</color><u>line {1}</u><color={2}>]</color>: <color={3}>Char limit error! </color>(<color={4}>{5}</color>/<color={6}>{7}</color>)",
                    Constants.SystemBracketColor, tempArr[1], Constants.SystemBracketColor, Constants.ErrorNotificationColor, Constants.ErrorColor, tempArr[2], Constants.CorrectColor, Constants.CodesAreaCharLimit);

            Methods.SetCharHighlightedLineNumber(tempArr[1]);
            currentNotificationLineNumber = tempArr[1];
        }
        else
        {
            // The caret array is read as [line, character count].
            tempArr = Methods.GetCaretPositionedLineNumberAsArray();
            notificationInputField.text =
                string.Format(
                    "<color={0}>[</color><u>line {1}</u><color={2}>]</color>: Char limit (<color={3}>{4}</color>/<color={5}>{6}</color>)",
                    Constants.SystemBracketColor, tempArr[0], Constants.SystemBracketColor, Constants.CorrectColor, tempArr[1], Constants.CorrectColor, Constants.CodesAreaCharLimit);
            currentNotificationLineNumber = tempArr[0];
            Methods.ResetCharHighlightedLineNumber();

        }
        Methods.SetIsNotificationTextClickable(true);
    }

    void Update()
    {
        // Polling catches caret moves that do not change the text, because onValueChanged fires
        // only on edits.
        if (codeInputField.caretPosition != previousCaretPosition)
        {
            previousCaretPosition = codeInputField.caretPosition;
            PerformCharacterCountCheck(codeInputField.text);
        }
    }
}
