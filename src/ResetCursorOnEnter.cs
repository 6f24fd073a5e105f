/*
 * Switches to the normal cursor when the pointer enters this object; it does nothing when the
 * pointer leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ResetCursorOnEnter : MonoBehaviour, IPointerEnterHandler
{
    private CursorMode cursorMode = CursorMode.Auto;

    public void OnPointerEnter(PointerEventData eventData)
    {
        Cursor.SetCursor(Utilities.Constants.NormalCursorTexture, Utilities.Constants.NormalCursorHotSpot, cursorMode);
    }
}
