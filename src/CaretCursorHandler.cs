/*
 * Shows the caret cursor while the pointer is over this object and the normal cursor once it
 * leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CaretCursorHandler : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    //Local fields
    private CursorMode cursorMode = CursorMode.Auto; //Cursor Type

    //OnPointerEnter: Event listener when the user's cursor enters the current GameObject's area
    public void OnPointerEnter(PointerEventData eventData)
    {
        // All cursor calls use CursorMode.Auto, letting the platform choose hardware or software
        // cursor rendering.
        Cursor.SetCursor(Utilities.Constants.CaretCursorTexture, Utilities.Constants.CaretCursorHotSpot, cursorMode);
    }

    //OnPointerExit: Event listener when the user's cursor has exited the area of the current GameObject
    public void OnPointerExit(PointerEventData eventData)
    {
        Cursor.SetCursor(Utilities.Constants.NormalCursorTexture, Utilities.Constants.NormalCursorHotSpot, cursorMode);
    }
}
