// Stand-in for the device's local notifications plug-in: it prints what was scheduled.
using UnityEngine;

public static class LocalNotification
{
    public static void SendRepeatingNotification(int id, long delay, long timeout, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon)
    {
        Debug.Log("Notification " + id + " scheduled in " + delay + " s, every " + timeout + " s: " + title + " - " + message);
    }
}
