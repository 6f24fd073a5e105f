/*
 * Click action for the previous button. It records "Previous Button", which LinearHighlightManager
 * reads to fade the line below, then moves the highlight back through Methods and realigns the
 * code view scroll.
 */
using UnityEngine;
using Utilities;

public class PreviousButtonHandler : MonoBehaviour, IButtonHandler
{
    private Methods Methods;
    private HighlightScrollSyncFixer HighlightScrollSyncFixer;

    public void Execute()
    {
        Methods.SetExecutedButton("Previous Button");
        Methods.HighlightPrevious();
        HighlightScrollSyncFixer.FixHighlightScrollSync();
    }

    void Start()
    {
        Methods = GameObject.FindGameObjectWithTag("GUI").GetComponent<Methods>();
        HighlightScrollSyncFixer = GameObject.FindGameObjectWithTag("Code InputField").GetComponent<HighlightScrollSyncFixer>();
    }

    void Update()
    {

    }
}
