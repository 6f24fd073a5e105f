/*
 * Snaps the code text back to its starting anchored position whenever the scrollbar handle fills
 * the whole track. The position is captured in Start and checked every frame.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ResetInputFieldOnceZero : MonoBehaviour
{
    public TMP_InputField lineNumberInputField;
    public TMP_InputField codeAreaInputField;
    public Scrollbar scrollbar;
    private Vector2 initialAnchoredPosition;

    void Start()
    {
        initialAnchoredPosition = codeAreaInputField.textComponent.rectTransform.anchoredPosition;
    }

    void Update()
    {
        ResetPositionWhenScrollbarIsFull();
    }

    private void ResetPositionWhenScrollbarIsFull()
    {
        // Compared exactly with 1, so a size just below 1 leaves the text where it is.
        if (scrollbar.size == 1)
        {
            codeAreaInputField.textComponent.rectTransform.anchoredPosition = initialAnchoredPosition;
        }
    }
}
