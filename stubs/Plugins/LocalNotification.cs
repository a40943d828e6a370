// Stand-in for the Android local-notification plug-in: there is no device notification service here,
// so nothing is scheduled or cancelled.
using System;
using UnityEngine;

public static class LocalNotification
{
    public static void SendNotification(int id, DateTime when, string title, string message, Color32 bgColor,
        bool sound, bool vibrate, bool lights, string bigIcon) { }

    public static void CancelNotification(int id) { }
}
