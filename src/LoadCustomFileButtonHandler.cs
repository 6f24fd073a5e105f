/*
 * Imports a code file chosen by the user into the code input field and reports the outcome with
 * one of three dialogs. Execute asks the shared Methods object for the file's text and compares it
 * with a fixed marker string that signals a cancelled dialog. Otherwise it puts the text into the
 * editor, resets the go-to-line field and the PPS buttons, and runs lexical and syntax analysis on
 * it. Whatever the outcome, line numbers are rebuilt and the highlighted line is reset at the end.
 * Start must run first to find Methods and the code field by tag.
 */
using UnityEngine;
using SFB;
using TMPro;
using Utilities;

public class LoadCustomFileButtonHandler : MonoBehaviour, IButtonHandler
{
    //Public fields that are set in the Inspector
    public GameObject CancelledDialog;
    public GameObject SuccessfulDialog;
    public GameObject ErrorDialog;

    //Private fields
    private TMP_InputField codeInputField; //Reference to the code input field
    private LineNumberTextManager NewlineManagerScript; //Reference to the LineNumberTextManager script attached to the newline input field
    private CursorMode cursorMode = CursorMode.Auto; //Reset cursor mode type
    private Methods Methods; //Reference to the Method object
    private bool syntacticallyCorrect; //Boolean to check if a given line is syntactically correct or not
    private bool hasNoError; //Variable to check if the file had any error while importing it or not

    //CheckInput: Performs Lexical analysis and Syntactical analysis on a given line
    private bool CheckInput(string str)
    {
        // The whole file text is analysed in one call; Item2 of the returned tuple is the pass or
        // fail flag, and Item5 to Item7 are printed as the error code, line and statement.
        var tupleResult = Methods.PerformLexemeAndSyntaxAnalysis(str);
        syntacticallyCorrect = tupleResult.Item2;

        if(syntacticallyCorrect == false)
        {
            print($"A syntactically incorrect line has been found.\nERROR CODE {tupleResult.Item5} on line {tupleResult.Item6}: statement '{tupleResult.Item7}'.");
        }

        return syntacticallyCorrect;
    }

    public void Execute()
    {
        //Reset the cursor type
        Cursor.SetCursor(Constants.NormalCursorTexture, Constants.NormalCursorHotSpot, cursorMode);
        // The returned string is either the cancel marker or the file's text, which is placed
        // straight into the editor.
        var fileText = Methods.SelectFileAndGetText();
        if (fileText == Constants.CancelledOperationIdentifier) //Check if the opened dialog was cancelled
        {
            CancelledDialog.SetActive(true);
        }
        else
        {
            //Execute only if this was not cancelled
            codeInputField.text = fileText;
            Methods.ResetGoToLineInputText();
            Methods.ResetActivePPSButtons(); //Make all PPS buttons eligible for pressing in the next line
            hasNoError = CheckInput(fileText); //Check for any errors
            if (hasNoError == true) //Check is there are no errors while importing
            {
                SuccessfulDialog.SetActive(true);
            }
            else //If there is any error then show an error dialog
            {
                ErrorDialog.SetActive(true);
            }
        }

        // Looked up lazily on the first Execute and reused afterwards.
        if (NewlineManagerScript == null) NewlineManagerScript = GameObject.FindWithTag("Newline InputField").GetComponent<LineNumberTextManager>(); //Find the singular newline input field
        // Runs for cancelled imports too, after the editor text may have changed.
        NewlineManagerScript.FixLineNumbers(); //Fix the line numbers
        Methods.ResetLinearlyHighlightLine(); //Reset the linearly highlighted line in case the last highlighted number exceeds the current last number of lines
    }

    // Start is called before the first frame update
    void Start()
    {
        Methods = GameObject.FindGameObjectWithTag("GUI").GetComponent<Methods>(); //Get a reference to the Methods Object in the Scene
        codeInputField = GameObject.FindWithTag("Code InputField").GetComponent<TMP_InputField>(); //Get a reference to the code input field object
    }

    //validSyntaxTypes: A list of string containing the types of lines of which are accepted by the application
    string[] validSyntaxTypes = new string[]
    {
        Constants.AssignmentCase,
        Constants.SyntacticallyValid,
        Constants.DeclarationCase,
        Constants.DeclaredAssignmentCase,
        Constants.EmptyLineCase,
        Constants.CommentLineCase
    };
}
