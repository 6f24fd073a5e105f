/*
 * Scrolls the code view so the highlighted line stays in view after the highlight moves.
 * FixHighlightScrollSync reads the line count and highlighted line from Methods and sets the
 * scrollbar value from them. It then shifts the text rect: one step up or down in the middle band,
 * back to the origin near the top, or to the end offset near the bottom. The previous highlighted
 * line is kept between calls to tell the direction.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Utilities;

public class HighlightScrollSyncFixer : MonoBehaviour
{
    public TMP_InputField InputFieldSource;
    public Scrollbar Scrollbar;

    private int currentNewlineCount;
    /// <summary>
    /// Vertical amount added or removed from the anchored position for each step.
    /// </summary>
    private float scrollUpdate = 29.344F;
    private float currentLinearlyHighlightedLine = 0F;

    private int previousLinearlyHighlightedLine;
    private int topLineVisualHotspot = 4;
    private int bottomLineVisualHotspot = 4;
    private readonly Vector2 defaultAnchoredPosition = new Vector2(0F, 0F);
    private Methods Methods;

    void Start()
    {
        Methods = GameObject.FindGameObjectWithTag("GUI").GetComponent<Methods>();
    }

    private float getTotalAnchorPositionY()
    {
        // Offset used for the bottom band. For 40 lines it is (40 - 16) * scrollUpdate, that is 24
        // steps.
        return (currentNewlineCount - 16) * scrollUpdate;
    }

    public void FixHighlightScrollSync()
    {
        currentNewlineCount = Methods.GetCurrentLineCount();
        previousLinearlyHighlightedLine = (int) currentLinearlyHighlightedLine;

        currentLinearlyHighlightedLine = Methods.GetCurrentLinearlyHighlightedLineNumber();

        Scrollbar.value = currentNewlineCount <= 15 ? 0 : (currentLinearlyHighlightedLine - (15 - ((currentLinearlyHighlightedLine == currentNewlineCount) ? 0 : topLineVisualHotspot))) / (currentNewlineCount - 15);


        if (
           currentLinearlyHighlightedLine > (15 - topLineVisualHotspot)
           && currentLinearlyHighlightedLine < (currentNewlineCount - bottomLineVisualHotspot))
        {
            if (previousLinearlyHighlightedLine != currentLinearlyHighlightedLine)
            {
                InputFieldSource.textComponent.rectTransform.anchoredPosition = new Vector2(InputFieldSource.textComponent.rectTransform.anchoredPosition.x, InputFieldSource.textComponent.rectTransform.anchoredPosition.y + (currentLinearlyHighlightedLine > previousLinearlyHighlightedLine ? scrollUpdate : -scrollUpdate));
            }
        }

        else if (
            currentLinearlyHighlightedLine <= (15 - topLineVisualHotspot)
            && currentLinearlyHighlightedLine > 0)
        {
            if (previousLinearlyHighlightedLine != currentLinearlyHighlightedLine)
            {
                InputFieldSource.textComponent.rectTransform.anchoredPosition = defaultAnchoredPosition;
            }
        }

        else if (
            currentLinearlyHighlightedLine + bottomLineVisualHotspot >= currentNewlineCount
            && currentLinearlyHighlightedLine <= currentNewlineCount
            && currentNewlineCount > 15
            )
        {
            if (previousLinearlyHighlightedLine != currentLinearlyHighlightedLine)
            {
                InputFieldSource.textComponent.rectTransform.anchoredPosition = new Vector2(0, getTotalAnchorPositionY());
            }
        }
    }
}
