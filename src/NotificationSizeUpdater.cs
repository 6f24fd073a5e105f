/*
 * Resizes and moves the notification click area to fit the number of digits in the caret line
 * number, and switches whether it catches clicks. Update polls Methods each frame. Only a change
 * of caret line triggers a digit recount, and only a change in digit count moves the rect, keeping
 * the y, z and height captured in Start. The clickable flag is copied to the Image's raycastTarget
 * only when it changes.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Utilities;

public class NotificationSizeUpdater : MonoBehaviour
{
    private Methods Methods;
    /// <summary>
    /// Starts at 0, which no ToString length can equal, so the first size check always applies a
    /// layout.
    /// </summary>
    private int currentDecimalCount;
    private int previousDecimalCount;
    private int previousLineNumber = 0;
    private int currentLineNumber = -1;
    private float defaultYPosition;
    private float defaultZPosition;
    private float defaultHeight;
    private RectTransform NotificationAreaButtonRectTransform;
    private Image Image;
    private bool previousRaycastValue;
    private bool currentRaycastValue;

    void Start()
    {
        Methods = GameObject.FindGameObjectWithTag("GUI").GetComponent<Methods>();
        NotificationAreaButtonRectTransform = GameObject.FindGameObjectWithTag("Notification Button Area").GetComponent<RectTransform>();
        defaultYPosition = NotificationAreaButtonRectTransform.anchoredPosition3D.y;
        defaultZPosition = NotificationAreaButtonRectTransform.anchoredPosition3D.z;
        defaultHeight = NotificationAreaButtonRectTransform.rect.height;

        Image = GameObject.FindGameObjectWithTag("Notification Button Area").GetComponent<Image>();
        previousRaycastValue = Image.raycastTarget;
    }

    private void CheckForNecessarySizeUpdate()
    {
        // Counts the characters of the number: 7 gives 1, 42 gives 2 and 150 gives 3. A minus sign
        // counts too, so -1 gives 2.
        currentDecimalCount = currentLineNumber.ToString().Length;

        if (currentDecimalCount != previousDecimalCount)
        {
            previousDecimalCount = currentDecimalCount;

            // Four or more digits fall back to the single-digit layout. Index 0 of each constant
            // array supplies the x position and index 1 the width.
            NotificationAreaButtonRectTransform.anchoredPosition3D = currentDecimalCount switch
            {
                1 => new Vector3(Constants.PosXAndWidth_ItemLessThan10[0], defaultYPosition, defaultZPosition),
                2 => new Vector3(Constants.PosXAndWidth_ItemLessThan100[0], defaultYPosition, defaultZPosition),
                3 => new Vector3(Constants.PosXAndWidth_ItemLessThan1000[0], defaultYPosition, defaultZPosition),
                _ => new Vector3(Constants.PosXAndWidth_ItemLessThan10[0], defaultYPosition, defaultZPosition)
            };

            NotificationAreaButtonRectTransform.sizeDelta = currentDecimalCount switch
            {
                1 => new Vector2(Constants.PosXAndWidth_ItemLessThan10[1], defaultHeight),
                2 => new Vector2(Constants.PosXAndWidth_ItemLessThan100[1], defaultHeight),
                3 => new Vector2(Constants.PosXAndWidth_ItemLessThan1000[1], defaultHeight),
                _ => new Vector2(Constants.PosXAndWidth_ItemLessThan10[1], defaultHeight)
            };

        }
    }

    void Update()
    {
        currentLineNumber = Methods.GetCurrentCaretLinePosition();
        if (currentLineNumber != previousLineNumber)
        {
            CheckForNecessarySizeUpdate();
            previousLineNumber = currentLineNumber;
        }

        /* clicky raycasty stuff */
        currentRaycastValue = Methods.GetIsNotificationTextClickable();
        if (previousRaycastValue != currentRaycastValue)
        {
            Image.raycastTarget = currentRaycastValue;
            previousRaycastValue = currentRaycastValue;
        }
    }
}
