/*
 * Click action for the stop button that passes this object's name to Methods.SetActivePPSButton
 * and prints a message.
 */
using UnityEngine;
using Utilities;

public class StopButtonHandler : MonoBehaviour, IButtonHandler
{
    private Methods Methods;

    public void Execute()
    {
        Methods.SetActivePPSButton(gameObject.name);
        print("Stop button clicked!");
    }

    void Start()
    {
        Methods = GameObject.FindGameObjectWithTag("GUI").GetComponent<Methods>();
    }

    void Update()
    {

    }
}
