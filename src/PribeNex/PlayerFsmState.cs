/*
 * Base for player states: each must handle pause and resume, per-frame and fixed-rate updates, the
 * four swipes, taps and attacks, all of which PlayerFsmMachine forwards.
 */
namespace PribeNex
{
    public abstract class PlayerFsmState : FsmBaseState
    {
        public PlayerFsmMachine fsm;

        public abstract void OnPauseState();

        public abstract void OnResumeState();

        public abstract void OnUpdateState();

        public abstract void OnFixedUpdateState();

        public abstract void OnSwipeLeft();

        public abstract void OnSwipeRight();

        public abstract void OnSwipeUp();

        public abstract void OnSwipeDown();

        public abstract void OnTap();

        public abstract void OnAttacked();
    }
}
