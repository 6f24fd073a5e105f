/*
 * Stand-in for TextMeshPro (namespace TMPro): not TextMeshPro, only the members that the scripts in
 * src/ and the host call. Setting an input field's text fires onValueChanged when it changes, and
 * the field's vertical scrollbar size follows the text: 1 while its lines fit in the 15 that show.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }
    }

    public class TMP_InputField : MonoBehaviour
    {
        private const int VisibleLineCount = 15;
        private string fieldText = "";

        public UnityEvent<string> onValueChanged { get; } = new UnityEvent<string>();
        public UnityEvent<string> onSelect { get; } = new UnityEvent<string>();
        public UnityEvent<string> onDeselect { get; } = new UnityEvent<string>();
        public int caretPosition { get; set; }
        public TMP_Text textComponent { get; set; }
        public Scrollbar verticalScrollbar { get; set; }

        public string text
        {
            get { return fieldText; }
            set
            {
                if (value == fieldText)
                {
                    return;
                }
                fieldText = value;
                if (verticalScrollbar != null)
                {
                    int lineCount = value.Split('\n').Length;
                    verticalScrollbar.size = lineCount <= VisibleLineCount ? 1f : (float)VisibleLineCount / lineCount;
                }
                onValueChanged.Invoke(value);
            }
        }
    }
}
