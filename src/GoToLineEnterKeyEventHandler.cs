/*
 * Performs the jump-to-line action when Enter is pressed in the go-to-line input field. Select and
 * deselect listeners keep a flag that Update reads every frame, so Enter pressed anywhere else is
 * ignored. On Enter, GoToLineErrorLineManager rechecks the field first. Only if it reports no
 * message and the field is not empty is the number passed to the shared Methods object and the
 * highlight resynced with the scroll position. Start must run before any Enter press, because it
 * looks up Methods and HighlightScrollSyncFixer by tag.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;

public class GoToLineEnterKeyEventHandler : MonoBehaviour
{
    //Fields that are set in the inspector
    public GoToLineErrorLineManager GoToLineErrorLineManager; //Reference to the GoToLineErrorLineManager object
    public TMP_InputField GoToLineInputField; //Reference to the GoToLineInputField object
    
    //Private fields
    private bool currentlySelected = false; //Check if the GoToLine text field is currently selected
    private Utilities.Methods Methods; //Reference to the Methods class object
    private HighlightScrollSyncFixer HighlightScrollSyncFixer; //Reference to the HighlightScrollFixer object

    //Text field select listeners
    //OnSelectGoToLineTextField: Sets the currentlySelected boolean to true when the
    //                           GoToLine text field is selected
    private void OnSelectGoToLineTextField(string str)
    {
        currentlySelected = true;
    }
    //OnDeselectGoToLineTextField: Sets the currentlySelected boolean to false when the
    //                             GoToLine text field is deselected
    private void OnDeselectGoToLineTextField(string str)
    {
        currentlySelected = false;
    }

    // Start is called before the first frame update
    void Start()
    {
        Methods = GameObject.FindGameObjectWithTag("GUI").GetComponent<Utilities.Methods>(); //Get a reference to the Methods object
        GoToLineInputField.onSelect.AddListener(OnSelectGoToLineTextField); //Callback for when the text field is selected
        GoToLineInputField.onDeselect.AddListener(OnDeselectGoToLineTextField); //Callback for when the text field is deselected
        HighlightScrollSyncFixer = GameObject.FindGameObjectWithTag("Code InputField").GetComponent<HighlightScrollSyncFixer>(); //Get a reference to the HighlightScrollSyncFixer object
    }

    //CheckForEnter: Method to check if there are no errors in the GoToLine text field
    //               when the Enter key is pressed and if there no errors then the
    //               corresponding line is highlighted
    //               The 'GoToLineErrorLineManager' object of this class keeps track
    //               of the all the errors in the GoToLine input field
    //               If the GoToLine input field has an error, this method does nothing
    //               Refer to the GoToLineErrorLineManager.cs file to see how it works
    private void CheckForEnter()
    {
        // The manager recomputes the warning for the current text and, if there is one, turns it
        // into an error; true means the error line field ended up empty.
        // Empty text parses to 0 in the manager and so passes its check, which is why an empty
        // field must be rejected here as well.
        if(GoToLineErrorLineManager.NotifyNewGoToLineClick() && GoToLineInputField.text != "") //Notify the GoToLineErrorLineManager of the 'Enter' key being invoked, then check if there is no error detected in the GoToLineInputField and that the text is not an empty string
        {
            Methods.SetIsFromNotificationHighlight(false); //Set the isFromNotification boolean in the Methods object to false i.e. the function called will be called from inside the application rather than through another class
            Methods.SetCurrentLinearlyHighlightedNumber(int.Parse(GoToLineInputField.text)); //Set the new current linearly highlighted line number to the line number present in the GoToLineInputField
            HighlightScrollSyncFixer.FixHighlightScrollSync(); //Fix the highlighting and scrollbar position sync
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(currentlySelected) //Check if the GoToLineInputField is currently selected
        {
            // GetKeyDown is true only on the frame the key goes down, so holding Enter triggers
            // one jump rather than one per frame.
            if(Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return)) //Check for Enter key of both types - Keypad and the main one
            {
                CheckForEnter(); //Check if there is an error in the GoToLineInputField and if there is none then highlight the corresponding line when the Enter key is pressed
            }
        }
    }
}
