/*
 * Player state used while teleporting. On entry it deactivates the pet, disables swipe input and
 * hides the player, and on exit it restores all three. All other callbacks are empty, so hits,
 * swipes and updates do nothing while it is active.
 */
using UnityEngine;
using PribeNex;

public sealed class StateTeleporting : PlayerFsmState
{
    /// <summary>
    /// Empty, so the player cannot be hurt while teleporting.
    /// </summary>
    public override void OnAttacked()
    {
       
    }

    public override void OnEnterState(string fromState)
    {
        GetComponent<PetController>().isAvtive = false;
        SwipeDetector.inputEnabled = false;
        PlayerFxController.Instance.HidePlayer();
    }

    public override void OnExitState(string toState)
    {
        GetComponent<PetController>().isAvtive = true;
        SwipeDetector.inputEnabled = true;
        PlayerFxController.Instance.ShowPlayer();
    }

    public override void OnFixedUpdateState()
    {
        
    }

    public override void OnPauseState()
    {
        
    }

    public override void OnResumeState()
    {
        
    }

    public override void OnSwipeDown()
    {
        
    }

    public override void OnSwipeLeft()
    {
       
    }

    public override void OnSwipeRight()
    {
       
    }

    public override void OnSwipeUp()
    {
        
    }

    public override void OnTap()
    {
       
    }

    public override void OnUpdateState()
    {
       
    }
}
