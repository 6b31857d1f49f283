/*
 * Player state for death: entering it plays the death sounds, spawns two blood effects at the
 * player's position and hides the player. All other hooks do nothing, and PlayerManager registers
 * no transition out of it.
 */
using UnityEngine;

public sealed class StateKilled : PribeNex.PlayerFsmState
{
    public override void OnAttacked()
    {
    }

    #region State Logic

    public override void OnEnterState(string fromState)
    {
        MSingleton<SoundManager>.Instance.PlayRandomSfx(Sfx_Random.V_Killed);
        MSingleton<SoundManager>.Instance.PlaySfxSeqence(Sfx_Sequence.EnnemyKilled);

        // The effects spawn at the death position before the player is hidden, so they appear
        // where the player was.
        MSingleton<Puller>.Instance.GetObject(FxType.bloodFountainFx, transform.position, Quaternion.identity);
        MSingleton<Puller>.Instance.GetObject(FxType.bloodSplashFx, transform.position, Quaternion.identity);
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

    #endregion
}
