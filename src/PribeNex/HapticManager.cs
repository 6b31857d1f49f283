/*
 * Haptic feedback for taps, hits and errors. Only Android and iPhone players count as supported,
 * and there every kind of feedback is one Handheld.Vibrate; elsewhere the calls do nothing.
 */
using UnityEngine;

namespace PribeNex
{
    public enum ImpactFeedback { Light, Medium, Heavy }

    public enum NotificationFeedback { Error }

    public static class HapticManager
    {
        public static bool IsSupported()
        {
            return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
        }

        public static void Impact(ImpactFeedback feedback)
        {
            Vibrate();
        }

        public static void Selection()
        {
            Vibrate();
        }

        public static void Notification(NotificationFeedback feedback)
        {
            Vibrate();
        }

        private static void Vibrate()
        {
            if (IsSupported())
            {
                Handheld.Vibrate();
            }
        }
    }
}
