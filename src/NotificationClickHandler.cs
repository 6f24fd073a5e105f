/*
 * Click action for the notification area. It marks the highlight as coming from a notification and
 * sets the click switch so the fade restarts even on the same line. It then moves the highlight to
 * NotificationManager's reported line. The scroll fix runs last because it reads the highlighted
 * line.
 */
using UnityEngine;
using Utilities;

public class NotificationClickHandler : MonoBehaviour, IButtonHandler
{
    private Methods Methods;
    private HighlightScrollSyncFixer HighlightScrollSyncFixer;
    private NotificationManager NotificationManager;

    public void Execute()
    {
        Methods.SetIsFromNotificationHighlight(true);
        Methods.SetNotificationClickSwitch(true);
        Methods.SetCurrentLinearlyHighlightedNumber(NotificationManager.GetCurrentNotificationLineNumber);
        HighlightScrollSyncFixer.FixHighlightScrollSync();
    }

    void Start()
    {
        Methods = GameObject.FindGameObjectWithTag("GUI").GetComponent<Methods>();
        HighlightScrollSyncFixer = GameObject.FindGameObjectWithTag("Code InputField").GetComponent<HighlightScrollSyncFixer>();
        NotificationManager = GameObject.FindGameObjectWithTag("Notification InputField").GetComponent<NotificationManager>();
    }
}
