/*
 * Turns Lean Touch finger events into direction and tap callbacks. Start clears the shared
 * inputEnabled flag and subscribes to the Lean Touch events, and OnDestroy removes the same
 * handlers. Each swipe is sorted by its stronger axis into left, right, up or down. It then goes
 * to the matching onSwipe delegate unless input is disabled, that direction is locked, or time is
 * stopped outside the tutorial. Taps go to onTap unless taps are locked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SwipeDetector : MSingleton<SwipeDetector>
{
    /// <summary>
    /// Static, so it is shared by every instance. Start sets it to false, so all finger events
    /// except taps are ignored until other code sets it to true.
    /// </summary>
    public static bool inputEnabled = false;
    
    public bool lockSwipeLeft;

    public bool lockSwipeRight;

    public bool lockSwipeUp;

    public bool lockSwipeDown;

    public bool lockTap;

    public Action onSwipeUp;

    public Action onSwipeDown;

    public Action onSwipeLeft;

    public Action onSwipeRight;

    public Action onTap;

    public override void Awake()
    {
        base.Awake();
    }

    private void Start()
    {
        inputEnabled = false;
        InitLeanTouch();
    }

    public void LockAllInput()
    {
        lockSwipeLeft = true;
        lockSwipeRight = true;
        lockSwipeUp = true;
        lockSwipeDown = true;
        lockTap = true;
    }

    public void UnlockAllInputs()
    {
        lockSwipeLeft = false;
        lockSwipeRight = false;
        lockSwipeUp = false;
        lockSwipeDown = false;
        lockTap = false;
    }

    #region LeanTouch

    private void InitLeanTouch()
    {
        // Lean Touch events are static, so the matching unsubscriptions in OnDestroy stop them
        // from calling this object after it is destroyed.
        LeanTouch.OnFingerSwipe += OnFingerSwipe;
        LeanTouch.OnFingerDown += OnFingerDown;
        LeanTouch.OnFingerUp += OnFingerUp;
        LeanTouch.OnFingerTap += OnTap;
    }

    private void OnDestroy()
    {
        LeanTouch.OnFingerSwipe -= OnFingerSwipe;
        LeanTouch.OnFingerDown -= OnFingerDown;
        LeanTouch.OnFingerUp -= OnFingerUp;
        LeanTouch.OnFingerTap -= OnTap;
    }

    private void OnFingerDown(LeanFinger finger)
    {
        if(!inputEnabled)
        {
            return;
        }

        // The coroutine is started and stopped by name, because StopCoroutine with a string only
        // stops coroutines that were started with that same string.
        StopCoroutine("WaitForShoot");
        StartCoroutine("WaitForShoot", finger);
    }

    private void OnFingerUp(LeanFinger finger)
    {
        if (!inputEnabled)
        {
            return;
        }
        StopCoroutine("WaitForShoot");
    }

    private System.Collections.IEnumerator WaitForShoot(LeanFinger finger)
    {
        yield return new WaitForSeconds(0.035f);
    }

    private void OnFingerSwipe(LeanFinger finger)
    {
        if (!inputEnabled)
        {
            return;
        }

        // A time scale of zero means play is paused, for example while an in-game dialog is open,
        // so swipes are dropped unless the tutorial is running.
        if (Time.timeScale == 0 && !MSingleton<ProgressionManager>.Instance.isInTutorial)
        {
            return;
        }

        StopCoroutine("WaitForShoot");
        Vector2 finalSwipe = finger.SwipeDelta;
        // The comparisons are strict and pick the dominant axis. A delta of (-50, 20) passes only
        // the left test. An exact diagonal such as (30, 30), or a zero delta, fires no callback.
        if (finalSwipe.x < -Mathf.Abs(finalSwipe.y))
        {
            if(!lockSwipeLeft)
            {
                onSwipeLeft();
            }
        }
        if (finalSwipe.x > Mathf.Abs(finalSwipe.y))
        {
            if(!lockSwipeRight)
            {
                onSwipeRight();
            }
        }
        if (finalSwipe.y < -Mathf.Abs(finalSwipe.x))
        {
            if(!lockSwipeDown)
            {
                onSwipeDown();
            }
        }
        if (finalSwipe.y > Mathf.Abs(finalSwipe.x))
        {
            if(!lockSwipeUp)
            {
                onSwipeUp();
            }
        }
    }

    private void OnTap(LeanFinger finger)
    {
        if (!lockTap)
        {
            onTap();
        }
    }
    #endregion
}
