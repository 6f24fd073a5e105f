/*
 * Changes the cursor over a scrollbar handle: a click cursor while hovering and a clicked cursor
 * while pressed. The pointer events only set two flags. Update applies the matching cursor every
 * frame while the pointer is inside, and leaving sets the caret cursor.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ScrollbarCursorHandler : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{
    //Local Fields
    private CursorMode cursorMode = CursorMode.Auto; //Cursor texture type
    private bool isHoldingDown = false; //Checks if the user's cursor is currently holding down on the Scroll bar vertical handle object
    private bool isInArea = false; //Checks if the user's cursor is in the area of the Scroll bar vertical handle object

    //OnPointerEnter: Event listener for when the user's cursor has entered the area of the Scroll bar handle
    public void OnPointerEnter(PointerEventData eventData)
    {
        isInArea = true;
    }

    //OnPointerExit: Event listener for when the user's has exited the area of the Scroll bar handle
    public void OnPointerExit(PointerEventData eventData)
    {
        isInArea = false;
        // While outside, Update changes nothing, so this caret cursor stays until another handler
        // sets a new one.
        Cursor.SetCursor(Utilities.Constants.CaretCursorTexture, Utilities.Constants.CaretCursorHotSpot, cursorMode); //Change the cursor texture when the user's cursor has exited the Scroll bar handle area
    }

    //OnPointerDown: Event listener for when the user's is holding down the button on the Scroll bar handle
    public void OnPointerDown(PointerEventData eventData)
    {
        isHoldingDown = true;
    }

    //OnPointerUp: Event listener for when the user's is no longer holding down (i.e. has released) the button on the Scroll bar handle
    public void OnPointerUp(PointerEventData eventData)
    {
        // The EventSystem sends pointer up to the object that got the pointer down, so the flag
        // clears even if the button is released outside.
        isHoldingDown = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Re-entering while still pressed shows the clicked cursor again, because isHoldingDown
        // stayed true.
        if (isHoldingDown && isInArea) //Check if the user's cursor is holding down on the scroll bar handle when it is in the handle's area
        {
            Cursor.SetCursor(Utilities.Constants.ClickedCursorTexture, Utilities.Constants.ClickedCursorHotSpot, cursorMode); //Change the cursor texture to 'Dragging' texture
        }
        else if(isInArea)
        {
            Cursor.SetCursor(Utilities.Constants.ClickCursorTexture, Utilities.Constants.ClickCursorHotSpot, cursorMode); //Change the cursor texture to 'Inbound' texture
        }
    }
}
