/*
 * Schedules one local Android reminder at a time, because setting a new one first cancels all
 * pending ones. The initialized flag is set lazily on the first call and gates nothing else.
 */
using Assets.SimpleAndroidNotifications;
using System;
using UnityEngine;

public static class NotificationManager
{
    static bool isInitialized = false;

    public static void InitializeNotificationManager()
    {
        if (!isInitialized)
        {
            isInitialized = true;
        }
    }

    public static void SetLocalNotiffication(System.TimeSpan timeToshow, string title, string message)
    {
        if (!isInitialized)
            InitializeNotificationManager();

        CancelAllLocalNotiffications();
        // The TimeSpan is passed as the delay, and the reminder uses the app icon, a red colour
        // and the alert icon.
        NotificationManagerAndroid.SendWithAppIcon(timeToshow, title, message, Color.red, NotificationIcon.Alert);
    }

    public static void CancelAllLocalNotiffications()
    {
        if (!isInitialized)
            InitializeNotificationManager();

        NotificationManagerAndroid.CancelAll();
    }
}
