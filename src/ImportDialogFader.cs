/*
 * Fades out an import result dialog a fixed number of frames after it is shown, then hides it.
 * Start picks the wait from the GameObject's name and deactivates the object. Each later
 * activation restores full opacity and the frame counter, and Update counts frames and then lowers
 * alpha until it reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImportDialogFader : MonoBehaviour
{
    private Image Image; //Reference to the Image component
    private Color tempColor; //Temp color object
    private readonly int WAIT_CANCEL_TIME = 90; //Number of frames to wait before we can start to fade the 'Message - Import Cancelled' message
    private readonly int WAIT_SUCCESS_TIME = 135; //Number of frames to wait before we can start to fade the 'Message - Successful Code Import' message
    private readonly int WAIT_ERROR_TIME = 180; //Number of frames to wait before we can start to fade the 'Message - Error Code Import' message
    private int frameCounter = 0; //Current frame counter
    private int stopFrame; //Stop frame number

    private bool hasDoneOnce = false; //Checks if the 'OnEnable()' has already been executed or not once

    // Start is called before the first frame update
    void Start()
    {
        Image = this.gameObject.GetComponent<Image>(); //Get a reference to the image component in the object

        // A name that matches no case leaves stopFrame at 0, so fading starts on the first frame
        // after activation.
        switch(this.gameObject.name) //Initializations based on the messages
        {
            case "Cancelled Import Dialog Image":
                stopFrame = WAIT_CANCEL_TIME;
                break;
            case "Successful Import Dialog Image":
                stopFrame = WAIT_SUCCESS_TIME;
                break;
            case "Error Import Dialog Image":
                stopFrame = WAIT_ERROR_TIME;
                break;
        }

        this.gameObject.SetActive(false); //Set this GameObject to being invisible
    }

    //DecrementAlphaValue: Decrements the alpha value after a set number of frames
    private void DecrementAlphaValue()
    {
        // The counter stops growing once it equals stopFrame; at 60 frames per second the cancel
        // dialog stays solid for 1.5 seconds and the error dialog for 3.
        if(frameCounter != stopFrame) //Check if the current frame counter has not reached the stop frame
        {
            frameCounter++; //Increment the frame counter
        }
        else
            if(Image.color.a > 0f) //When the frame counter reaches the stop frame then check if the alpha value if 0 or not
            {
                tempColor = Image.color;
                // Clamp01 keeps alpha from going below 0, so it lands on exactly 0 and the
                // equality check in Update can hide the object.
                tempColor.a = Mathf.Clamp01(tempColor.a - Utilities.Constants.DialogFadingRate); //Else if alpha value is not 0 then decrement the alpha value
                Image.color = tempColor;
            }
    }

    //ResetAlphaValue: Resets the alpha value of the Image component to 1
    private void ResetAlphaValue()
    {
        tempColor = Image.color;
        tempColor.a = 1f;
        Image.color = tempColor;
    }

    //OnEnable: OnEnable Event Listener function
    private void OnEnable()
    {
        // Unity calls OnEnable before Start, when Image is still unassigned, so the first call is
        // skipped; later calls come from the dialog being shown again.
        if (!hasDoneOnce) {
            hasDoneOnce = true;
            return;
        }
        ResetAlphaValue(); //Reset the  alpha value when the object is set active
        frameCounter = 0; //Reset the frame counter
    }

    // Update is called once per frame
    void Update()
    {
        DecrementAlphaValue(); //Check to decrement the alpha value
        if(Image.color.a == 0f) this.gameObject.SetActive(false); //Set the object to invisible if the end result is an invisible message
    }
}
