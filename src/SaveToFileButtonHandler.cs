/*
 * Button handler whose Execute only prints a console message; its Start and Update hooks do
 * nothing.
 */
using UnityEngine;

public class SaveToFileButtonHandler : MonoBehaviour, IButtonHandler
{
    public void Execute()
    {
        print("Save to file button clicked!");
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
