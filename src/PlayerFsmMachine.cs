/*
 * Player state machine whose methods each pass one engine tick, gesture, pause or resume, or
 * attack notice on to the current player state. Every call is skipped while CurrentState is null,
 * for example input that arrives before PlayerManager runs the machine.
 */
using PribeNex;

public class PlayerFsmMachine : FsmBaseMachine<PlayerFsmState>
{
    public void FsmUpdate()
    {
        if (CurrentState != null)

            CurrentState.OnUpdateState();
    }

    public void FsmFixedUpdate()
    {
        // PlayerManager.FixedUpdate drives this, so states get a fixed-rate hook separate from the
        // per-frame one.
        if (CurrentState != null)

            CurrentState.OnFixedUpdateState();
    }

    public void FsmSwipeLeft()
    {
        if (CurrentState != null)

            CurrentState.OnSwipeLeft();
    }

    public void FsmSwipeRight()
    {
        if (CurrentState != null)

            CurrentState.OnSwipeRight();
    }

    public void FsmSwipeUp()
    {
        if (CurrentState != null)

            CurrentState.OnSwipeUp();
    }

    public void FsmSwipeDown()
    {
        if (CurrentState != null)

            CurrentState.OnSwipeDown();
    }

    public void FsmTap()
    {
        if (CurrentState != null)

            CurrentState.OnTap();
    }

    public void FsmPauseState()
    {
        if (CurrentState != null)

            CurrentState.OnPauseState();
    }

    public void FsmResumeState()
    {
        if (CurrentState != null)

            CurrentState.OnResumeState();
    }

    public void FsmOnAttacked()
    {
        if (CurrentState != null)

            CurrentState.OnAttacked();
    }
}
