/*
 * Player state for the level start. On entry it hides the player, disables swipes and starts a
 * coroutine that plays the arrival sounds, portal effect and shake. The coroutine then removes the
 * start-point glow, shows the player and sets the running direction. Input is turned back on only
 * when the state is exited.
 */
using System.Collections;
using UnityEngine;

public sealed class StateInit : PribeNex.PlayerFsmState
{
    private StateMovement _stateMovement;
    private Animator _animator;

    private void Awake()
    {
        // Expects a child named Avatar that carries the Animator.
        _animator = transform.Find("Avatar").GetComponent<Animator>();
        _stateMovement = GetComponent<StateMovement>();
    }

    private IEnumerator PlayerStartTeleport(int direction)
    {
        // yield null is not scaled by time, so the loop below keeps polling while timeScale is 0;
        // the later WaitForSeconds are scaled and only count once time runs again.
        yield return new WaitForEndOfFrame();
        //Wait while time has been stopped by the tutorial
        while (Time.timeScale == 0)
            yield return null;

        MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.Init);
        MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.FairyDust_01);

        // Once time resumes, the player appears after about 2.5 + 0.2 + 0.2 = 2.9 seconds.
        yield return new WaitForSeconds(2.5f);

        MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.PortalOut);

        yield return new WaitForSeconds(0.2f);

        MSingleton<Puller>.Instance.GetObject(FxType.portal_GetIn, transform.parent.position + Vector3.up * 2,
            Quaternion.identity);
        
        CameraShake.action.Shake(ShakeType.hitTheGround);

        yield return new WaitForSeconds(0.2f);

        GameObject startPointGlow = transform.parent.Find("StartPoint").gameObject;
        
        if (startPointGlow)
        {
            Destroy(startPointGlow);
        }

        //show player
        MSingleton<PlayerFxController>.Instance.ShowPlayer();

        // Input stays off here; only OnExitState turns it back on.
        SwipeDetector.inputEnabled = false;

        //Start Runnning
        _stateMovement.xDirection = direction;

        _animator.SetTrigger("Init");
    }

    #region State Logic

    public override void OnEnterState(string fromState)
    {
        //hide player
        MSingleton<PlayerFxController>.Instance.HidePlayer();

        //Disable swipe detector
        SwipeDetector.inputEnabled = false;
        _animator.SetBool("Idle", true);
        // It is started by name with argument 1, so the player begins running with xDirection 1.
        StartCoroutine("PlayerStartTeleport", 1);
    }

    public override void OnExitState(string toState)
    {
        SwipeDetector.inputEnabled = true;
    }

    public override void OnUpdateState()
    {
    }

    public override void OnFixedUpdateState()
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

    public override void OnSwipeDown()
    {
    }

    public override void OnTap()
    {
    }

    public override void OnPauseState()
    {
    }

    public override void OnResumeState()
    {
    }

    public override void OnAttacked()
    {
    }

    #endregion
}
