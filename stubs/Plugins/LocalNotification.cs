// Stand-in for the Android local-notification plug-in: there is no device notification service here; the
// notifications scheduled and not cancelled are kept in Scheduled (id → when, title, message), as the device would.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
    public static readonly Dictionary<int, KeyValuePair<DateTime, string[]>> Scheduled = new Dictionary<int, KeyValuePair<DateTime, string[]>>();

    public static void SendNotification(int id, DateTime when, string title, string message, Color32 bgColor,
        bool sound, bool vibrate, bool lights, string bigIcon)
    {
        lock (Scheduled) Scheduled[id] = new KeyValuePair<DateTime, string[]>(when, new[] { title, message });
    }

    public static void CancelNotification(int id) { lock (Scheduled) Scheduled.Remove(id); }
}
