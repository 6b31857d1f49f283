/*
 * A walking enemy. While activated, it moves along x through its CharacterController and is pushed
 * down the whole time. A check that repeats once a second turns it around at the left and right
 * bounds, which are set from its start position. Attack also turns it to face the player. On death
 * the base class destroys the object; this class adds ground blood, a slash effect on high
 * quality, pooled blood effects and the OnEnemyKilled event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyBug : BaseEnemy
{
    [Header("[Enemy] Moving Bug")]
    [HideInInspector] public int xDirection = 1;
    public Direction startDirection = Direction.right;
    /// <summary>
    /// These are offsets added to the start x, not absolute positions, so a bound left of the start
    /// needs a negative maxLeftDistance.
    /// </summary>
    public float maxLeftDistance;
    public float maxRightDistance;

    private float _targetRight;
    private float _targetLeft;
    private CharacterController _controller;

    private Vector3 moveDirection;
    private string previousPlayedAnimation;

    public AudioSource foodStep;
    public AudioClip[] foodStepClips;
    private int currentClip;

    // Use this for initialization
    void Awake()
    {
        _controller = GetComponent<CharacterController>();
    }

    private void Start()
    {
        // Example: a start x of 10 with offsets -3 and 4 gives bounds of 7 and 14.
        _targetLeft = transform.position.x + maxLeftDistance;
        _targetRight = transform.position.x + maxRightDistance;

        switch (startDirection)
        {
            case Direction.left:
                xDirection = -1;
                transform.eulerAngles = new Vector3(0, -90, 0);
                break;
            case Direction.right:
                xDirection = 1;
                transform.eulerAngles = new Vector3(0, 90, 0);
                break;
        }
        isAlive = true;
        // A random first delay of 0 to 1 s spreads the checks across bugs. Because the check runs
        // only once a second, a bug can pass a bound by up to one second of travel before it
        // turns.
        InvokeRepeating("CheckDirectionInvoke", UnityEngine.Random.Range(0f, 1f), 1f);
    }

    public void Init(Direction startDirection, float leftOffset, float rightOffset)
    {
        maxLeftDistance = leftOffset;
        maxRightDistance = rightOffset;
        this.startDirection = startDirection;
        // Init runs Start again, so the bounds are worked out from the current position using the
        // new offsets.
        Start();
    }

    public override void Attack(Transform player)
    {
        base.Attack(player);
        MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.Burp);

        float playerX = player.position.x;

        // The bug turns only when it is moving away from the player: the player is to the right
        // while it moves left, or the player is level or to the left while it moves right.
        if (playerX > transform.position.x && xDirection == -1)
        {
            ChangeDirection();
        }
        else if (playerX <= transform.position.x && xDirection == 1)
        {
            ChangeDirection();
        }
    }

    public override void OnKilled()
    {
        base.OnKilled();
        var position = transform.position;
        // The integer Random.Range excludes its upper bound, so any index of FX_groundBlood can be
        // picked.
        var efect = MSingleton<GameData>.Instance.config.FX_groundBlood[UnityEngine.Random.Range(0, MSingleton<GameData>.Instance.config.FX_groundBlood.Length)];
        Instantiate(efect, position + new Vector3(0f, 0f, 1f), Quaternion.identity);
        GlobalEvents.OnEnemyKilled.Invoke();
        if (MSingleton<DeviceData>.Instance.QualityProfile == E_QualutyProfile.High)
        {
            Destroy(Instantiate(MSingleton<GameData>.Instance.config.FX_Slash, position + new Vector3(0f, 1f, -2f), Quaternion.identity), 1f);
        }
        MSingleton<Puller>.Instance.GetObject(FxType.bloodSplashFx, position + new Vector3(0f, 0f, -2f), Quaternion.identity);
        MSingleton<Puller>.Instance.GetObject(FxType.bloodFountainFx, position, Quaternion.identity);

    }

    private void CheckDirectionInvoke()
    {
        if (isActivated)
        {
            float xPosition = transform.position.x;
            // The bug flips only while moving toward the bound it has passed. After turning it is
            // still past the bound, but it is now moving the other way, so it does not flip back.
            if ((xPosition <= _targetLeft && xDirection == -1) || (xPosition >= _targetRight && xDirection == 1))
            {
                ChangeDirection();
            }
        }
    }

    private void ChangeDirection()
    {
        xDirection *= -1;

        if (xDirection == 1)
        {
            // 90 degrees faces +x. 270 degrees, which is the same as the -90 used in Start, faces
            // -x.
            transform.eulerAngles = new Vector3(0, 90f, 0);
        }
        else
        {
            transform.eulerAngles = new Vector3(0, 270f, 0);
        }
    }

    private System.Collections.IEnumerator RotateToDirection()
    {
        float startTime = Time.time;
        float overTime = .8f;
        float target = 0;
        if (xDirection == 1)
        {
            target = 95f;
        }
        else
        {
            target = 265f;
        }

        while (Time.time < startTime + overTime)
        {
            transform.eulerAngles = new Vector3(0, Mathf.LerpAngle(transform.eulerAngles.y, target, (Time.time - startTime) / overTime), 0);
            yield return null;
        }

        transform.eulerAngles = new Vector3(0, target, 0);
    }



    public void AE_Foodstep()
    {
        if (foodStep)
        {
            if (currentClip >= foodStepClips.Length)
            {
                currentClip = 0;
            }
            foodStep.clip = foodStepClips[currentClip];
            foodStep.Play();
            currentClip++;
        }
    }

    void Update()
    {
        if (isActivated)
        {
            // The constant -1 on y keeps the controller pressed to the ground. Both parts are
            // scaled by bugSpeed, so a speed of 2 gives 2 units/s sideways and 2 units/s down.
            moveDirection = new Vector3(xDirection, -1, 0);
            moveDirection *= MSingleton<GameData>.Instance.config.bugSpeed;
            _controller.Move(moveDirection * Time.deltaTime);
        }
    }
}
