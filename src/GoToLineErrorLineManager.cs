/*
 * Validates the go-to-line number and shows the result as a bubble made of a main image and a
 * finisher image, with the message text in a separate error line field. Every change of the
 * go-to-line text runs CheckForAlerts. It writes a white warning for a lone 0, a lone minus sign,
 * any other zero such as 00, a negative number or a number above the code's line count; otherwise
 * it clears the message and hides both images. When Enter is pressed, NotifyNewGoToLineClick
 * repeats that check, and CheckForErrors then rewrites any warning as a red error. The error line
 * field's text is the shared state, and it being empty is what the caller reads as success.
 */
using UnityEngine;
using TMPro;
using UnityEngine.Events;
using UnityEngine.UI;
using Utilities;

public class GoToLineErrorLineManager : MonoBehaviour
{
    //Fields that are set in the inspector
    public Sprite RedMainGoToDialog; //Reference to the Main Red GoToDialog sprite
    public Sprite RedFinisherGoToDialog; //Reference to the Finisher Red GoToDialog sprite
    public Sprite WhiteMainGoToDialog; //Reference to the Main White GoToDialog sprite
    public Sprite WhiteFinisherGoToDialog; //Reference to the Finisher White GoToDialog sprite
    public Sprite NoneDialog; //Reference to the None GoToDialog sprite i.e. no dialog sprite (invisible dialog)

    //Private fields
    private TMP_InputField errorLineInputField; //Field to refer to the Error Line input field
    private TMP_InputField goToLineInputField; //Field to refer to the GoToLine input field
    /// <summary>
    /// Holds 0 when the field is empty, so an empty field never produces a warning.
    /// </summary>
    private int currentGoToLineNumber; //Variable to store the number in the GoToLine input field at any given instant
    /// <summary>
    /// Counts characters, not digits, so a leading minus sign counts: "-5" gives 2.
    /// </summary>
    private int decimalLength; //Variable to store the number of digits in the decimal number (non-negative integer) in the GoToLine input field
    private Methods Methods; //Reference to the Method object to get the no. of lines in the code
    private RectTransform FinisherDialogTransform; //RectTransform component to get/set the size of the FinisherDialog sprite
    private Image MainDialogImage; //Reference to the Image component of GoToDialogMain object
    private Image FinisherDialogImage; //Reference to the Image component of GoToDialogFinisher object

    //Const Fields
    private const string NO_ERROR_TYPE = "none"; //Represents no GoToLine error
    private const string ERROR_TYPE = "error"; //Represents GoToLine error
    private const string WARNING_TYPE = "warning"; //Represents GoToLine warning
    
    //Dialog sizes for the sprites
    //Warning is white-colored
    //Error is red-colored
    //D1 means 1 digit
    //D2 means 2 digits
    //D3 means 3 digits
    private readonly Vector2 DIALOG_SIZE_WARNING_D1 = new(hotspot + 900.4f, 153f); //Size of White sprites for 1 digit number
    private readonly Vector2 DIALOG_SIZE_WARNING_D2 = new(hotspot + 972.2f, 153f); //Size of White sprites for 2 digit number
    private readonly Vector2 DIALOG_SIZE_WARNING_D3 = new(hotspot + 1044f, 153f); //Size of White sprites for 3 digit number
    /// <summary>
    /// Error widths also step by about 71.8 but start lower: roughly 886.8, 958.6 and 1030.4, so a
    /// three-character error is as wide as a one-character warning.
    /// </summary>
    private readonly Vector2 DIALOG_SIZE_ERROR_D1 = new(hotspot + 900.4f - 143.59998f, 153f); //Size of Red sprites for 1 digit number
    private readonly Vector2 DIALOG_SIZE_ERROR_D2 = new(hotspot + 900.4f - 71.79999f, 153f); //Size of Red sprites for 2 digit number
    private readonly Vector2 DIALOG_SIZE_ERROR_D3 = new(hotspot + 900.4f, 153f); //Size of Red sprites for 3 digit number

    /// <summary>
    /// Being static, this is set before the instance size fields above are initialized, so they all
    /// see 130 even though they are declared earlier.
    /// </summary>
    private static readonly float hotspot = 130f; //Base width offset of the dialog sizes

    // Start is called before the first frame update
    void Start()
    {
        goToLineInputField = GameObject.FindWithTag("Go To Line InputField").GetComponent<TMP_InputField>(); //Get a reference to the GoToLine InputField object
        errorLineInputField = GameObject.FindWithTag("Error Line InputField").GetComponent<TMP_InputField>(); //Get a reference to the Error Line input field object
        MainDialogImage = GameObject.FindGameObjectWithTag("GoToDialog - Main").GetComponent<Image>(); //Get a reference to the Image component of GoToDialogMain object
        FinisherDialogImage = GameObject.FindGameObjectWithTag("GoToDialog - Finisher").GetComponent<Image>(); //Get a reference to the Image component of GoToDialogFinisher object
        FinisherDialogTransform = GameObject.FindGameObjectWithTag("GoToDialog - Finisher").GetComponent<RectTransform>(); //Get a reference to the RectTransform component of the GoToDialogFinisher object
        goToLineInputField.onValueChanged.AddListener(OnInputValueChanged); //Listener method for when the value of the GoToLine text field changes changes
        Methods = GameObject.FindGameObjectWithTag("GUI").GetComponent<Methods>(); //Get a reference to the Methods object
        // Runs once at startup so the bubble and message match whatever text the field starts
        // with.
        CheckForAlerts(); //Check for alerts when the GoToError field is blank
    }

    //NotifyNewGoToLineClick: Called whenever the Enter key is pressed in the GoToLine input field.
    //                        Returns if the code has a line with that number or not
    public bool NotifyNewGoToLineClick()
    {
        // Alerts run first so the warning reflects the text at the moment Enter is pressed;
        // CheckForErrors then only upgrades an existing warning and never creates one.
        CheckForAlerts(); //Check if there are any alerts in the text field
        CheckForErrors(); //Check if there are any errors in the text field
        return errorLineInputField.text == ""; //If the Errorline input field is empty then the GoToLineInputField has no errors
    }

    //OnInputValueChanged: Listener method when the value in the GoToLine input field changes
    private void OnInputValueChanged(string str)
    {
        CheckForAlerts(); //Check for warnings in the GoToLine input field
    }

    //ChangeDialogSize: Method to change the sprite for the GoToLineDialog depending on the
    //                  type of error and the value of the number in the GoToLine input field
    private void ChangeDialogSize(string type)
    {
        decimalLength = (goToLineInputField.text ?? "").Length; //Get the length of the number in the GoToLineInputField
        MainDialogImage.sprite = type == ERROR_TYPE ?
                                    RedMainGoToDialog : (type == WARNING_TYPE ?
                                    WhiteMainGoToDialog : NoneDialog); //Choose the necessary sprite for GoToLineDialogMain depending on the type of error
        FinisherDialogImage.sprite = type == ERROR_TYPE ?
                                    RedFinisherGoToDialog : (type == WARNING_TYPE ?
                                    WhiteFinisherGoToDialog : NoneDialog); //Choose the necessary sprite for GoToLineDialogFinisher depending on the type of error

        // Lengths outside 1 to 3, such as 0 for an empty field, match no case and leave the
        // finisher size as it was; only the sprites change then.
        switch(decimalLength)
        {
            case 1:
                FinisherDialogTransform.sizeDelta = type == ERROR_TYPE ? DIALOG_SIZE_ERROR_D1 : DIALOG_SIZE_WARNING_D1; //If the length of the decimal is 1 then choose the size for a 1 digit decimal number
                break;
            case 2:
                FinisherDialogTransform.sizeDelta = type == ERROR_TYPE ? DIALOG_SIZE_ERROR_D2 : DIALOG_SIZE_WARNING_D2; //If the length of the decimal is 2 then choose the size for a 2 digit decimal number
                break;
            case 3:
                FinisherDialogTransform.sizeDelta = type == ERROR_TYPE ? DIALOG_SIZE_ERROR_D3 : DIALOG_SIZE_WARNING_D3; //If the length of the decimal is 3 then choose the size for a 3 digit decimal number
                break;
        }
    }

    //CheckForErrors: Check if there are any error in the GoToLine input field
    private void CheckForErrors()
    {
        if(errorLineInputField.text != "") //If there is a warning, turn it into an error
        {
            // The message is rebuilt from the raw field text with the error string parts,
            // replacing the warning wording.
            errorLineInputField.text = Utilities.Constants.GoToLineErrorStringPart1 + goToLineInputField.text + Utilities.Constants.GoToLineErrorStringPart2; //Set the text to the error string
            ChangeDialogSize(ERROR_TYPE); //Change the size of the dialog to error
        }
    }

    //CheckForAlerts: Check if there are any alerts in the GoToLine input field
    private void CheckForAlerts()
    {
        // These two texts are caught before parsing: a lone minus sign cannot be parsed by
        // int.Parse, and a lone 0 is not a valid line.
        if(goToLineInputField.text == "0" || goToLineInputField.text == "-") //Check if the there is a 0 or a - sign by itself in the GoToLine input field
        {
            errorLineInputField.text = Utilities.Constants.GoToLineWarningStringPart1 + goToLineInputField.text + Utilities.Constants.GoToLineWarningStringPart2; //Set the text to the warning string
            ChangeDialogSize(WARNING_TYPE); //Change the size of the dialog to warning
        }
        else
        {
            // Any other text is parsed with int.Parse, so "7" gives 7 and an empty field gives 0.
            currentGoToLineNumber = goToLineInputField.text == "" ? 0 : int.Parse(goToLineInputField.text); //If the GoToLine input field is not empty then get the decimal number there, otherwise set it to 0
            // With 20 lines in the code, 21 or -4 gives a warning while 20 does not, since the
            // range check includes the last line.
            if(currentGoToLineNumber > Methods.GetCurrentLineCount() || currentGoToLineNumber < 0 || (currentGoToLineNumber == 0 && goToLineInputField.text != "")) //Check if this number exceeds the number of lines in the code or if it is a negative number or a zero such as 00
            {
                // Unlike the lone 0 or minus case, this message shows the parsed number rather
                // than the raw text.
                errorLineInputField.text = $"{Utilities.Constants.GoToLineWarningStringPart1}{currentGoToLineNumber}{Utilities.Constants.GoToLineWarningStringPart2}"; //Set the text to the warning string -  @ Line <value> doesn't exist
                ChangeDialogSize(WARNING_TYPE); //Change the size of the dialog to warning
            }
            else
            {
                // Clearing the message here is what NotifyNewGoToLineClick later reads as success.
                errorLineInputField.text = ""; //No errors or warnings
                ChangeDialogSize(NO_ERROR_TYPE); //Set the dialog to invisible (NoneDialog)
            }
        }
    }
}
