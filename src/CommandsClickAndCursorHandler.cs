/*
 * Gives a UI element cursor feedback and sends its clicks to a button action. Awake resets the
 * cursor, then picks an IButtonHandler by matching this object's name to a tagged scene object. A
 * click calls that handler's Execute. Update combines the enter/exit flag with the press/release
 * flag each frame to choose between the pressed and hover cursors while the pointer is over the
 * element.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Utilities;

public class CommandsClickAndCursorHandler : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    private UnityEngine.CursorMode cursorMode = CursorMode.Auto;
    /// <summary>
    /// Set on press and cleared on release. It is combined with isInArea, so the pressed cursor
    /// shows only while the pointer is inside.
    /// </summary>
    private bool isHoldingDown = false;

    private IButtonHandler ButtonActionHandler;
    private bool isInArea = false;

    private Methods Methods;

    void Awake()
    {
        Cursor.SetCursor(Constants.NormalCursorTexture, Constants.NormalCursorHotSpot, cursorMode);
        InstantiateButtonActionHandler();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        isInArea = true;
        Cursor.SetCursor(Constants.ClickCursorTexture, Constants.ClickCursorHotSpot, cursorMode);

    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isInArea = false;
        Cursor.SetCursor(Constants.NormalCursorTexture, Constants.NormalCursorHotSpot, cursorMode);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Precondition: Awake matched this object's name to a case in
        // InstantiateButtonActionHandler, otherwise ButtonActionHandler is null here.
        ButtonActionHandler.Execute();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isHoldingDown = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isHoldingDown = false;
    }

    /// <summary>
    /// Sets the cursor every frame while the pointer is inside, so the cursor follows the press
    /// state. Outside the area nothing is set here, and the normal cursor from OnPointerExit stays.
    /// </summary>
    void Update()
    {
        if (isHoldingDown && isInArea)
        {
            Cursor.SetCursor(Constants.ClickedCursorTexture, Constants.ClickedCursorHotSpot, cursorMode);
        }

        else if (isInArea)
        {
            Cursor.SetCursor(Constants.ClickCursorTexture, Constants.ClickCursorHotSpot, cursorMode);
        }
    }

    private void InstantiateButtonActionHandler()
    {
        if (Methods == null)
        {
            Methods = GameObject.FindGameObjectWithTag("GUI").GetComponent<Methods>();
        }

        // Two lookups must both match: the case label comes from this object's name, and the
        // handler is fetched from whichever object carries the matching tag, which need not be
        // this object. Most tags repeat the name, but "Go To Line Button" looks up tag "Go To
        // Line" and "Notification Area Button" looks up "Notification Button Area".
        switch (transform.name)
        {
            case "Play Button":
                ButtonActionHandler = GameObject.FindGameObjectWithTag("Play Button").GetComponent<PlayButtonHandler>();
                break;

            case "Pause Button":
                ButtonActionHandler = GameObject.FindGameObjectWithTag("Pause Button").GetComponent<PauseButtonHandler>();
                break;

            case "Stop Button":
                ButtonActionHandler = GameObject.FindGameObjectWithTag("Stop Button").GetComponent<StopButtonHandler>();
                break;

            case "Previous Button":
                ButtonActionHandler = GameObject.FindGameObjectWithTag("Previous Button").GetComponent<PreviousButtonHandler>();
                break;

            case "Next Button":
                ButtonActionHandler = GameObject.FindGameObjectWithTag("Next Button").GetComponent<NextButtonHandler>();
                break;

            case "Go To Line Button":
                ButtonActionHandler = GameObject.FindGameObjectWithTag("Go To Line").GetComponent<GoToLineButtonHandler>();
                break;

            case "Load Custom File Button":
                ButtonActionHandler = GameObject.FindGameObjectWithTag("Load Custom File Button").GetComponent<LoadCustomFileButtonHandler>();
                break;
            case "Load Preset File Button":
                ButtonActionHandler = GameObject.FindGameObjectWithTag("Load Preset File Button").GetComponent<LoadPresetFileButtonHandler>();
                break;

            case "Save to File Button":
                ButtonActionHandler = GameObject.FindGameObjectWithTag("Save to File Button").GetComponent<SaveToFileButtonHandler>();
                break;

            case "Credits Button":
                ButtonActionHandler = GameObject.FindGameObjectWithTag("Credits Button").GetComponent<CreditsButtonHandler>();
                break;
            case "Notification Area Button":
                ButtonActionHandler = GameObject.FindGameObjectWithTag("Notification Button Area").GetComponent<NotificationClickHandler>();
                break;

            // An unknown name only prints a message and leaves ButtonActionHandler unset.
            default:
                print("NOT FOUND!");
                break;
        }

    }
}
