/// <summary>
/// Terminal player state: entering it hides the player, and every update, input, pause and attack
/// hook does nothing. PlayerManager registers no transition leading out of it.
/// </summary>
public class StateFinished : PribeNex.PlayerFsmState
{
    public override void OnAttacked()
    {
    }

    public override void OnEnterState(string fromState)
    {
        MSingleton<PlayerFxController>.Instance.HidePlayer();
    }

    public override void OnExitState(string toState)
    {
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
