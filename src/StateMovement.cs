/*
 * Runs the player's main gameplay state: constant running in the facing direction, swipe-driven
 * jumps, turns, attacks and ground slams, all moved through a CharacterController. As a
 * PlayerFsmState it receives update and fixed-update calls from the state machine. The fixed step
 * measures distanceToGround by raycast, and the update step combines that value, the controller's
 * grounded flag and GroundTrigger's count to set speed, gravity, jumping and landing. Swipes only
 * set flags or the direction; the jump itself happens in CheckJumpReqest during the next update.
 * MainTrigger and controller collisions feed enemy hits, mushroom bounces, wall double jumps and
 * ceiling bumps back into the same fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PribeNex;

public sealed class StateMovement : PlayerFsmState
{
    private CharacterController _controller;
    private Animator _animator;
    private MainTrigger _mainTrigger;
    /// <summary>
    /// The controller's speed, sampled each fixed step. Values under 0.1 count as standing still
    /// for jumps and the idle animation.
    /// </summary>
    private float _currentVelocity;
    [HideInInspector]
    public Vector3 _moveDirection = Vector3.zero;
    private float _currentSpeed = 0f;
    /// <summary>
    /// Vertical speed for the next jump. Start loads it from config, a mushroom overwrites it for
    /// one jump, and CheckJumpReqest restores it.
    /// </summary>
    private float _currentJumpPower = 32.5f;
    private bool _isJumping;
    /// <summary>
    /// Set by a swipe up or a mushroom bounce. The next CheckJumpReqest always clears it, whether
    /// or not a jump happened.
    /// </summary>
    private bool _waitingForJump;
    private bool _isFalling;
    public bool isHittingGround;
    /// <summary>
    /// Blocks a new attack until the player is on the ground again, so only one attack is possible
    /// per airtime.
    /// </summary>
    private bool _isAttackLocked;
    private bool _isPaused;
    private Transform _headPoint;
    public LayerMask groundCheckerMask;
    public GroundTrigger groundTrigger;
    [HideInInspector]
    public int xDirection = 1;
    [HideInInspector]
    public bool canDoubleJump = false;
    [HideInInspector]
    public float distanceToGround;
    [HideInInspector]
    public bool isAttacking;
    [HideInInspector]
    public bool canCancelJump;
    private bool _isPushing;
    private void Awake()
    {
        _controller = GetComponent<CharacterController>();
        _animator = transform.Find("Avatar").GetComponent<Animator>();
        _headPoint = transform.Find("ImportandPoints/headPoint");
        _mainTrigger = transform.Find("MainTrigger").GetComponent<MainTrigger>();
        // Gives MainTrigger this component, whose fields its trigger handlers read and write.
        _mainTrigger.stateMovement = this;
    }
    private void Start()
    {
        _currentJumpPower = GameData.Instance.config.normalJumpPower;
    }
    private void OnTriggerEnter(Collider other)
    {

    }
    private void OnControllerColliderHit(ControllerColliderHit hit)
    {
        // A jump into a ceiling ends the jump state before any tag handling. IsHittingCeiling also
        // breaks destructible platforms and plays the bump effects.
        if (_isJumping && IsHittingCeiling())
        {
            _isJumping = false;
            return;
        }
        switch (hit.collider.tag)
        {
            case "Enemy":
                {
                    var enemy = hit.collider.GetComponent<BaseEnemy>();
                    if (isHittingGround || isAttacking)
                    {
                        AttackEnemy(enemy);
                    }
                    else
                    {
                        enemy.Attack(transform);
                    }
                    break;
                }

            case "Mushroom":
                {
                    // The mushroom bounces the player only when landing on it from above; contact
                    // from the side or below is ignored.
                    if (transform.position.y <= hit.transform.position.y)
                    {
                        return;
                    }
                    var mushroom = hit.collider.GetComponent<Mushroom>();
                    PlayerFxController.Instance.StartMashroomJumpFx();
                    mushroom.OnJump();
                    // Clearing isHittingGround cancels the pending slam, so landing on the
                    // mushroom becomes a bounce instead. Both branches take the mushroom's jump
                    // energy.
                    if (isHittingGround)
                    {
                        isHittingGround = false;
                        _currentJumpPower = mushroom.jumpEnergy;
                        Debug.Log("Double jump power ?");
                    }
                    else
                    {
                        _currentJumpPower = mushroom.jumpEnergy;
                    }
                    _isJumping = false;
                    // Queues a jump with that power; it is carried out by the next
                    // CheckJumpReqest.
                    _waitingForJump = true;
                    break;
                }
        }
    }

    public void OnStartPushing()
    {
        // The guard makes haptics, animation and sounds fire once per push, because MainTrigger
        // calls this on every physics step of contact.
        if (!_isPushing)
        {
            PribeNex.HapticManager.Impact(PribeNex.ImpactFeedback.Light);
            _isPushing = true;
            _animator.SetBool("Push", true);
            SoundManager.Instance.PlaySfxSeqence(Sfx_Sequence.JumpLand, 0);
            SoundManager.Instance.PlaySingleSfx(Sfx_Single.Moving);
        }
    }
    public void OnFinishPushing()
    {
        if (_isPushing)
        {
            _isPushing = false;
            _animator.SetBool("Push", false);
            SoundManager.Instance.PauseSingleFx(Sfx_Single.Moving);
        }
    }
    private void CheckJumpReqest()
    {
        if (_waitingForJump)
        {
            // Ground counts if the controller reports it or GroundTrigger overlaps a rock or wall.
            // Below 0.1 speed the jump is a standing jump using idleJumpSpeed; otherwise it is a
            // running jump with a trail. In the air, a wall-granted double jump turns the player
            // around before jumping.
            if (_controller.isGrounded || groundTrigger.groundObjects > 0)
            {
                if (_currentVelocity < 0.1)
                {
                    Jump(isStanding: true);
                }
                else
                {
                    Jump();
                }
                OnSingleJumpStart();
            }

            else
             if (canDoubleJump)
            {
                ChangeDirection();
                Jump();
                OnDoubleJumpStart();
            }
            // The request and any mushroom power are dropped even when no jump was possible, so a
            // swipe up in the air without a wall is not kept for later.
            _currentJumpPower = GameData.Instance.config.normalJumpPower;
            _waitingForJump = false;
        }
    }

    private void Jump(bool isStanding = false)
    {
        ResetAllAnimatorTriggers();
        _animator.Play("JumpStart", 0, 0.2f);
        _moveDirection.y = _currentJumpPower;
        _isJumping = true;
        canCancelJump = false;
        if (isStanding)
        {
            _currentSpeed = GameData.Instance.config.idleJumpSpeed;
        }
        else
        {
            _currentSpeed = GameData.Instance.config.runJumpSpeed;
            PlayerFxController.Instance.EnableMainTrail(true);
        }
        // Horizontal speed comes from the jump type times facing. For example, with xDirection -1
        // and a runJumpSpeed of 10 the result is (-10, power, 0).
        _moveDirection = new Vector3(xDirection * _currentSpeed, _currentJumpPower, 0); ;
        // A jump ends any attack in progress.
        if (isAttacking)
        {
            OnAttackDone();
        }
        SoundManager.Instance.PlaySfxSeqence(Sfx_Sequence.Jump, 0);
    }
    private void ChangeDirection()
    {
        if (isAttacking)
        {
            isAttacking = false;
            PlayerFxController.Instance.FxStopAttack();

        }
        // Speed drops to 0, and OnUpdateState's Lerp ramps it back up afterwards.
        _currentSpeed = 0;
        OnDirectionchanged();
        xDirection *= -1;
        // Restarting the coroutine keeps only the turn toward the newest direction.
        StopCoroutine("RotateToDirection");
        StartCoroutine("RotateToDirection");
        // In the air the current horizontal velocity is mirrored. On the ground, the next update
        // rebuilds it from the new xDirection.
        if (!_controller.isGrounded)
        {
            _moveDirection = new Vector3(_moveDirection.x * -1, _moveDirection.y, _moveDirection.z);
        }
    }
    private IEnumerator RotateToDirection()
    {
        var localTransform = _animator.transform;
        var startTime = Time.time;
        var overTime = 0.15f;
        float target;
        // The avatar's target angle is 95 degrees when facing right and 265 when facing left.
        if (xDirection == 1)
        {
            target = 95f;
        }
        else
        {
            target = 265;
        }
        while (Time.time < startTime + overTime)
        {
            // The blend fraction rises from 0 to 1 over 0.15 seconds. The exact angle is set after
            // the loop because the last frame may stop short of it.
            var newAngle = Mathf.LerpAngle(localTransform.localEulerAngles.y, target, (Time.time - startTime) / overTime);
            localTransform.localEulerAngles = new Vector3(0, newAngle, 0);
            yield return null;
        }
        localTransform.localEulerAngles = new Vector3(0, target, 0);
    }
    public void AttackEnemy(BaseEnemy enemyToAttack)
    {
        // A kill is counted only when GetHit returns true; the attack sound plays either way.
        if (enemyToAttack.GetHit())
        {
            SesionStats.Instance.OnEnemyKilled();
        }
        SoundManager.Instance.PlaySfxSeqence(Sfx_Sequence.V_Attack, 0);
    }
    private bool IsHittingCeiling()
    {
        // Checks a box with half extents 0.3 by 0.2 around the head point on the ground mask, and
        // any overlap counts as a ceiling. The first destructible found is broken and replaces the
        // regular bump effects.
        var objectsAbove = Physics.OverlapBox(_headPoint.position, new Vector3(0.3f, 0.2f), Quaternion.identity, groundCheckerMask);
        if (objectsAbove.Length > 0)
        {
            foreach (var celingObject in objectsAbove)
            {
                var destructable = celingObject.GetComponent<DestructablePlatform>();
                if (destructable != null)
                {
                    destructable.DestroyObject();
                    OnHitDestructableObject(_headPoint.position);
                    return true;
                }
            }
            OnHitTheCeling(_headPoint.position);
            return true;
        }
        return false;
    }

    private void ResetAllAnimatorTriggers()
    {
        _animator.ResetTrigger("JumpEnd");
        _animator.ResetTrigger("Jump");
        _animator.ResetTrigger("Attack");
    }
    private void AnimationUpdate()
    {
        // Jump and attack animations are started elsewhere, so during them this method leaves the
        // animator alone.
        if (_isJumping || isAttacking)
        {
            return;
        }
        // Uses the same 0.2 unit landing threshold as OnUpdateState.
        if (_controller.isGrounded || distanceToGround < 0.2f)
        {
            if (_isFalling)
            {
                ResetAllAnimatorTriggers();
                _animator.SetTrigger("JumpEnd");
                _isFalling = false;
                OnFallDownDone();
            }
            else
            {
                if (_currentVelocity < 0.1f)
                {
                    _animator.SetBool("Idle", true);
                }
                else
                {
                    _animator.SetBool("Idle", false);
                }
            }
        }
        else
        {
            // Falling starts only once the player is more than 0.4 units above ground. Drops
            // between 0.2 and 0.4 units change neither falling nor landing.
            if (!_isFalling && !_isJumping && distanceToGround > 0.4f)
            {
                _animator.SetTrigger("Jump");
                _isFalling = true;
                OnStartFalling();
            }

        }
    }
    private void OnHitDestructableObject(Vector3 celingPoint)
    {
        HapticManager.Impact(ImpactFeedback.Medium);
        PlayerFxController.Instance.EnableMainTrail(false);
        SoundManager.Instance.PlaySingleSfx(Sfx_Single.HitCelling);
        CameraController.Instance.ResetCurrentLerpSpeed();
        _currentSpeed = 0;
        // Horizontal motion stops and vertical speed is zeroed, leaving a drift of 1 unit per
        // second that gravity and the next grounded update replace.
        _moveDirection = new Vector3(xDirection, 0, 0);
    }
    private void OnHitTheCeling(Vector3 celingPoint)
    {
        HapticManager.Impact(ImpactFeedback.Light);
        PlayerFxController.Instance.EnableMainTrail(false);
        SoundManager.Instance.PlaySfxSeqence(Sfx_Sequence.V_GetHurt, 0);
        PlayerFxController.Instance.PlayDizzyFx();
        PlayerFxController.Instance.SpawnHitCelingFx(celingPoint);
        SoundManager.Instance.PlaySingleSfx(Sfx_Single.HitCelling);
        CameraController.Instance.ResetCurrentLerpSpeed();
        _currentSpeed = 0;
        _moveDirection = new Vector3(xDirection, 0, 0);
    }

    //Events
    private void OnAttack()
    {
        if (isAttacking)
        {
            return;
        }
        if (_isAttackLocked)
        {
            return;
        }
        ResetAllAnimatorTriggers();
        _animator.Play("Attack", 0, 0.32f);
        // An attack cancels any pending or current jump and fall. While isAttacking is set,
        // OnUpdateState skips gravity and moves horizontally at attackSpeed, even in the air.
        _waitingForJump = false;
        _isJumping = false;
        _isFalling = false;
        canCancelJump = false;
        isAttacking = true;
        _isAttackLocked = true;
        SoundManager.Instance.PlaySfxSeqence(Sfx_Sequence.AttackWhoosh, 0f);
        PlayerFxController.Instance.EnableMainTrail(true);
        PlayerFxController.Instance.FxStartAttack();
    }
    public void OnAttackDone()
    {
        PlayerFxController.Instance.EnableMainTrail(false);
        ResetAllAnimatorTriggers();
        isAttacking = false;
        PlayerFxController.Instance.FxStopAttack();
    }
    private void OnDirectionchanged()
    {
        PlayerFxController.Instance.EnableMainTrail(false);
        CameraController.Instance.ResetCurrentLerpSpeed();
    }
    private void OnSingleJumpStart()
    {
        PlayerFxController.Instance.FxJumpStart();
    }

    private void OnDoubleJumpStart()
    {
        // directionId is 1 when facing right and 0 otherwise, and it picks the spawn point for the
        // jump effect.
        var directionId = 0;
        if (xDirection == 1)
        {
            directionId = 1;
        }
        HapticManager.Selection();
        PlayerFxController.Instance.EnableMainTrail(true);
        PlayerFxController.Instance.FxJump(directionId);
    }
    private void OnJumpDone()
    {
        HapticManager.Selection();
        ResetAllAnimatorTriggers();
        _animator.SetTrigger("JumpEnd");
        // Landing from a jump restores full speed at once instead of ramping up.
        _currentSpeed = GameData.Instance.config.maxSpeed;
        _isJumping = false;
        canCancelJump = false;
        PlayerFxController.Instance.FxOnJumpDone();
        SoundManager.Instance.PlaySfxSeqence(Sfx_Sequence.JumpLand, 0);
        PlayerFxController.Instance.EnableMainTrail(false);
    }
    private void OnStartFalling()
    {

    }
    private void OnFallDownDone()
    {
        HapticManager.Selection();
        PlayerFxController.Instance.FxOnFallDown();
        SoundManager.Instance.PlaySfxSeqence(Sfx_Sequence.JumpLand, 0);
    }
    private void OnStartAttackingGround()
    {
        if (isAttacking)
        {
            OnAttackDone();
        }
        SoundManager.Instance.PlaySingleSfx(Sfx_Single.HitGroundStart);
        PlayerFxController.Instance.EnableMainTrail(true);

    }
    private void OnHitTheGround()
    {
        HapticManager.Impact(ImpactFeedback.Medium);
        Instantiate(GameData.Instance.config.FX_HitGround, transform.position, Quaternion.identity);
        PlayerFxController.Instance.FxPlayerHitsTheGround();
        SoundManager.Instance.PlaySingleSfx(Sfx_Single.BirdPuff);
        SoundManager.Instance.PlaySingleSfx(Sfx_Single.HitGroundEnd);
        PlayerFxController.Instance.EnableMainTrail(false);

    }


    //Fsm
    private void ResetState()
    {
        // Clears every movement and action flag, so entering or leaving the state starts with no
        // jump, attack or slam pending.
        _currentVelocity = 0f;
        _currentSpeed = 0f;
        canCancelJump = false;
        canDoubleJump = false;
        isAttacking = false;
        _isJumping = false;
        _waitingForJump = false;
        _isFalling = false;
        isHittingGround = false;
        _isAttackLocked = false;
        PlayerFxController.Instance.EnableMainTrail(false);
    }
    #region fsm
    public override void OnEnterState(string fromState)
    {
        // The controller and trigger are enabled only while this state is active, and OnExitState
        // disables both again.
        _controller.enabled = true;
        _mainTrigger.gameObject.SetActive(true);
        transform.rotation = Quaternion.identity;
        ResetAllAnimatorTriggers();
        StartCoroutine("RotateToDirection");
        // The player starts moving at 1 unit per second in the facing direction; the speed ramp
        // then builds from there.
        _moveDirection = new Vector3(xDirection, 0, 0);
        ResetState();
    }

    public override void OnExitState(string toState)
    {
        SoundManager.Instance.PauseSingleFx(Sfx_Single.Moving);
        _controller.enabled = false;
        _mainTrigger.gameObject.SetActive(false);
        ResetAllAnimatorTriggers();
        StopCoroutine("RotateToDirection");
        ResetAllAnimatorTriggers();
        ResetState();
    }
    public override void OnPauseState()
    {
        _isPaused = true;
    }

    public override void OnResumeState()
    {
        _isPaused = false;
    }

    public override void OnUpdateState()
    {
        if (_isPaused)
        {
            return;
        }
        if (isAttacking)
        {
            // Attacks use a fixed speed. Otherwise speed approaches maxSpeed by a fraction of 8
            // times deltaTime each frame, so at 60 fps about 13% of the remaining gap closes per
            // frame.
            _currentSpeed = GameData.Instance.config.attackSpeed;
        }
        else
        {
            _currentSpeed = Mathf.Lerp(_currentSpeed, GameData.Instance.config.maxSpeed, 8 * Time.deltaTime);
        }
        if (_controller.isGrounded || distanceToGround <  0.2f)
        {
            // A slam lands here. Every collider tagged Enemy within radius 2 is attacked, then the
            // slam effects play and speed drops to 0.
            if (isHittingGround)
            {
                var enemiesAround = Physics.OverlapSphere(transform.position, 2f);
                foreach (var enemy in enemiesAround)
                {
                    if (enemy.tag == "Enemy")
                    {
                        AttackEnemy(enemy.GetComponent<BaseEnemy>());
                    }
                }
                OnHitTheGround();
                CameraController.Instance.ResetCurrentLerpSpeed();
                _currentSpeed = 0;
                isHittingGround = false;
            }
            // A jump ends on the ground only when canCancelJump is true. The update then returns
            // early, skipping the jump check, gravity, Move and animation for that frame.
            if (_isJumping && canCancelJump)
            {
                OnJumpDone();
                return;
            }
            if (!_isJumping)
            {
                // While grounded and not jumping, velocity is rebuilt each frame from facing and
                // current speed, which also drops vertical speed. The gravity added below keeps
                // the controller pressed into the ground.
                _moveDirection = new Vector3(xDirection, 0, 0);
                _moveDirection = transform.TransformDirection(_moveDirection);
                _moveDirection *= _currentSpeed;
            }
            if (_isAttackLocked)
            {
                // Touching ground allows attacking again.
                _isAttackLocked = false;
            }

        }
        else
        {
            if (isAttacking)
            {
                // An attack in the air flies level at attackSpeed because gravity is skipped while
                // attacking.
                _moveDirection = new Vector3(xDirection, 0, 0);
                _moveDirection = transform.TransformDirection(_moveDirection);
                _moveDirection *= _currentSpeed;
            }
        }
        // Jump requests run after the grounded rebuild so a new jump's velocity is not overwritten
        // this frame. They run before gravity, so the jump's first frame already loses some upward
        // speed.
        CheckJumpReqest();
        if (!isAttacking)
        {
            _moveDirection.y -= GameData.Instance.config.gravityPower * Time.deltaTime;
        }
        _controller.Move(_moveDirection * Time.deltaTime);
        AnimationUpdate();
    }
    public override void OnFixedUpdateState()
    {
        if (_isPaused)
        {
            return;
        }
        // Keeps the player on the z = 0 plane.
        transform.position = new Vector3(transform.position.x,transform.position.y,0);

        Ray checkRay = new Ray(transform.position + Vector3.up, Vector3.down);
        RaycastHit hit;

        // The ray starts 1 unit above the player and reaches 100 units down. With nothing below,
        // distanceToGround becomes Infinity, which counts as high in the air for double jumps and
        // slams.
        if (Physics.Raycast(checkRay, out hit, 100, groundCheckerMask))
        {
            distanceToGround = Vector3.Distance(transform.position, hit.point);
        }
        else
        {
            distanceToGround = Mathf.Infinity;
        }

        _currentVelocity = _controller.velocity.magnitude;
        if (_currentVelocity > 0.1f && distanceToGround < 0.2f)
        {
            PlayerFxController.Instance.EnableFootSerps(true);
        }
        else
        {
            PlayerFxController.Instance.EnableFootSerps(false);
        }
    }
    public override void OnSwipeLeft()
    {
        // A swipe against the facing direction turns the player around; a swipe toward it attacks.
        if (xDirection != -1)
        {
            SoundManager.Instance.PlaySfxSeqence(Sfx_Sequence.Swipe, 0);
            ChangeDirection();
        }
        else
        {
            OnAttack();
        }
    }
    public override void OnSwipeRight()
    {
        if (xDirection != 1)
        {
            SoundManager.Instance.PlaySfxSeqence(Sfx_Sequence.Swipe, 0);
            ChangeDirection();
        }
        else
        {
            OnAttack();
        }
    }
    public override void OnSwipeUp()
    {
        // This only queues the jump; CheckJumpReqest decides on the next update whether it
        // happens.
        _waitingForJump = true;
    }
    public override void OnSwipeDown()
    {
        // A slam needs more than 1.5 units of height. It replaces all velocity with 55 units per
        // second straight down.
        if (distanceToGround > 1.5f)
        {
            OnStartAttackingGround();
            isHittingGround = true;
            _moveDirection = new Vector3(0f, -55f, 0);
        }
    }
    public override void OnTap()
    {

    }
    #endregion

    public override void OnAttacked()
    {
        // Any hit in this state ends the game.
        HapticManager.Notification(NotificationFeedback.Error);
        GlobalEvents.OnGameStateChanged.Invoke(GameState.GameOver);
    }
}
