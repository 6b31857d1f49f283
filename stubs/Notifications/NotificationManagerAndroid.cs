// Stand-in for Simple Android Notifications (Assets.SimpleAndroidNotifications): scheduling a
// local notification prints "[notification] <title>: <message> in <delay>", and cancelling
// prints "[notification] cancel all".
using System;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon
    {
        Bell,
        Alert,
        Clock,
        Event,
        Message,
        Star
    }

    public static class NotificationManagerAndroid
    {
        public static void SendWithAppIcon(TimeSpan delay, string title, string message, Color color, NotificationIcon icon)
        {
            Engine.Print("[notification] " + title + ": " + message + " in " + delay);
        }

        public static void CancelAll()
        {
            Engine.Print("[notification] cancel all");
        }
    }
}
