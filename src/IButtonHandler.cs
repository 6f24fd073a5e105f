/*
 * Defines a single-method contract for button actions.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;
using SFB;
using Utilities;

public interface IButtonHandler
{
    void Execute();
}
