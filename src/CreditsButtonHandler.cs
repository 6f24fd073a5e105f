/*
 * Click action for the credits button that only prints a message when executed.
 */
using UnityEngine;

public class CreditsButtonHandler : MonoBehaviour, IButtonHandler
{
    public void Execute()
    {
        print("Credits button clicked!");
    }

    void Start()
    {

    }

    void Update()
    {

    }

}
