/*
 * Mirrors the source field's text into the target field on every source change. The listener is
 * registered once in Start.
 */
using TMPro;
using UnityEngine;

public class UnconditionalTextCloner : MonoBehaviour
{
    public TMP_InputField InputFieldToSync;
    public TMP_InputField InputFieldSource;

    void Start()
    {
        InputFieldSource.onValueChanged.AddListener(delegate { OnInputValueChanged(InputFieldSource.text); });
    }

    private void OnInputValueChanged(string str)
    {
        InputFieldToSync.text = str;
    }
}
