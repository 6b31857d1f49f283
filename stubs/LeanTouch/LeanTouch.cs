// Stand-in for Lean Touch: static finger events the game subscribes to. The host raises gestures
// with Swipe(delta) (finger down, swipe, up) and Tap() (finger down, tap, up).
using System;
using UnityEngine;

public class LeanFinger
{
    public Vector2 SwipeDelta;
}

public static class LeanTouch
{
    public static event Action<LeanFinger> OnFingerDown;
    public static event Action<LeanFinger> OnFingerUp;
    public static event Action<LeanFinger> OnFingerSwipe;
    public static event Action<LeanFinger> OnFingerTap;

    public static void Swipe(Vector2 delta)
    {
        LeanFinger finger = new LeanFinger();
        finger.SwipeDelta = delta;
        Raise(OnFingerDown, finger);
        Raise(OnFingerSwipe, finger);
        Raise(OnFingerUp, finger);
    }

    public static void Tap()
    {
        LeanFinger finger = new LeanFinger();
        Raise(OnFingerDown, finger);
        Raise(OnFingerTap, finger);
        Raise(OnFingerUp, finger);
    }

    private static void Raise(Action<LeanFinger> fingerEvent, LeanFinger finger)
    {
        if (fingerEvent != null)
            fingerEvent(finger);
    }
}
