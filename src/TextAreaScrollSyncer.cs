/*
 * Copies the source text's vertical anchored position onto the target text every frame while
 * keeping the target's own x, so the two fields scroll together.
 */
using TMPro;
using UnityEngine;

public class TextAreaScrollSyncer : MonoBehaviour
{
    public TMP_InputField InputFieldToSync;
    public TMP_InputField InputFieldSource;

    void Update()
    {
        SyncWithLineNumber();
    }

    private void SyncWithLineNumber()
    {
        InputFieldToSync.textComponent.rectTransform.anchoredPosition = new Vector2(InputFieldToSync.textComponent.rectTransform.anchoredPosition.x, InputFieldSource.textComponent.rectTransform.anchoredPosition.y);
    }
}
