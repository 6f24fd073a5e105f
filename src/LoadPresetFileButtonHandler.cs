/*
 * Button handler whose Execute only prints a console message; its Start and Update hooks are
 * empty.
 */
using UnityEngine;

public class LoadPresetFileButtonHandler : MonoBehaviour , IButtonHandler
{
    public void Execute()
    {
        print("Load preset file button clicked!");
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
