/*
 * Owns the player's state machine. Awake collects the five state components from this object, and
 * Start subscribes to game-state and swipe events, registers the allowed transitions and runs the
 * machine from the init state. Game-state changes map to player transitions and matching camera
 * commands, while swipes, taps, attacks and engine ticks go to the current state. Collected items
 * trigger a sound and a count update in SesionStats.
 */
using UnityEngine;

public class PlayerManager : MSingleton<PlayerManager>
{
    private PlayerFsmMachine _fsm;

    private StateInit _stateInit;
    private StateMovement _stateMovement;
    private StateKilled _stateKilled;
    private StateTeleporting _stateTeleporting;
    private StateFinished _stateFinished;

    /// <summary>
    /// The setter is private, and within this class only Awake assigns it, to 100.
    /// </summary>
    public int CurrentLife { get; private set; }

    public override void Awake()
    {
        base.Awake();
        _stateInit = GetComponent<StateInit>();
        _stateMovement = GetComponent<StateMovement>();
        _stateKilled = GetComponent<StateKilled>();
        _stateTeleporting = GetComponent<StateTeleporting>();
        _stateFinished = GetComponent<StateFinished>();

        _fsm = new PlayerFsmMachine();

        CurrentLife = 100;
    }

    private void Start()
    {
        // Handlers are added here and removed in OnDestroy, and the two lists must stay matched so
        // that no event keeps calling into a destroyed object.
        GlobalEvents.OnGameStateChanged += OnGameStatusChanged;

        MSingleton<SwipeDetector>.Instance.onSwipeDown += OnSwipeDown;
        MSingleton<SwipeDetector>.Instance.onSwipeUp += OnSwipeUp;
        MSingleton<SwipeDetector>.Instance.onSwipeLeft += OnSwipeLeft;
        MSingleton<SwipeDetector>.Instance.onSwipeRight += OnSwipeRight;
        MSingleton<SwipeDetector>.Instance.onTap += OnTap;

        _fsm.AddState(_stateInit);
        _fsm.AddState(_stateMovement);
        _fsm.AddState(_stateKilled);
        _fsm.AddState(_stateTeleporting);
        _fsm.AddState(_stateFinished);

        // Transitions wired here: init to movement; movement to killed, teleporting or finished;
        // and teleporting back to movement. Killed and finished get no outgoing transition.
        _stateInit.AddTransition(new PribeNex.FsmTransition(E_FsmTransition.toMovement.ToString(), _stateMovement));

        _stateMovement.AddTransition(new PribeNex.FsmTransition(E_FsmTransition.toKilled.ToString(), _stateKilled));
        _stateMovement.AddTransition(new PribeNex.FsmTransition(E_FsmTransition.toTeleporting.ToString(),
            _stateTeleporting));
        _stateMovement.AddTransition(new PribeNex.FsmTransition(E_FsmTransition.toFinish.ToString(), _stateFinished));
        _stateTeleporting.AddTransition(new PribeNex.FsmTransition(E_FsmTransition.toMovement.ToString(), _stateMovement));

        // The machine starts in the init state, whose entry hides the player and plays the start
        // sequence.
        _fsm.RunFSM(_stateInit);
    }

    public void FsmTransition(E_FsmTransition transition)
    {
        _fsm.DoTransition(transition.ToString());
    }

    private void OnGameStatusChanged(GameState state)
    {
        switch (state)
        {
            // Starting the game moves both the player and the camera into their movement states.
            case GameState.Init:
                FsmTransition(E_FsmTransition.toMovement);
                MSingleton<CameraController>.Instance.PerformCameraStateTransition(E_CameraTransition.toMovement);
                break;
            // Normal pauses and tutorial pauses are handled the same way, by telling the current
            // state to pause.
            case GameState.Pause:
                _fsm.FsmPauseState();
                break;
            case GameState.Resume:
                _fsm.FsmResumeState();
                break;
            case GameState.TutorialPauseGame:
                _fsm.FsmPauseState();
                break;
            case GameState.TutorialResumeGame:
                _fsm.FsmResumeState();
                break;
            // Game over and finishing both switch the camera to idle, which keeps easing toward
            // the player's X without look-ahead.
            case GameState.GameOver:
                FsmTransition(E_FsmTransition.toKilled);
                MSingleton<CameraController>.Instance.PerformCameraStateTransition(E_CameraTransition.toIdle);
                break;
            case GameState.Finished:
                
                FsmTransition(E_FsmTransition.toFinish);
                MSingleton<CameraController>.Instance.PerformCameraStateTransition(E_CameraTransition.toIdle);
                break;
            // The camera is paused during teleporting so it does not chase the jump; Portal
            // repositions it before PortalExit resumes it.
            case GameState.PortalEnter:
                FsmTransition(E_FsmTransition.toTeleporting);
                MSingleton<CameraController>.Instance.PauseCamera();
                break;
            case GameState.PortalExit:
                FsmTransition(E_FsmTransition.toMovement);
                MSingleton<CameraController>.Instance.ResumeCamera();
                break;
            default:
                break;
        }
    }

    public void Collect(CollectableItemType collectableElement, Collector.CollectorType collector)
    {
        // Item types other than the two listed do nothing here.
        switch (collectableElement)
        {
            case CollectableItemType.blue_diamond:
            {
                MSingleton<SoundManager>.Instance.coinSequence.Play();
                MSingleton<SesionStats>.Instance.OnItemCollected(CollectableItemType.blue_diamond);
            }
                break;
            case CollectableItemType.item_key:
            {
                MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.Collect_01);
                MSingleton<SesionStats>.Instance.OnItemCollected(CollectableItemType.item_key);
            }
                break;
        }
    }

    private void OnDestroy()
    {
        GlobalEvents.OnGameStateChanged -= OnGameStatusChanged;

        MSingleton<SwipeDetector>.Instance.onSwipeDown -= OnSwipeDown;
        MSingleton<SwipeDetector>.Instance.onSwipeUp -= OnSwipeUp;
        MSingleton<SwipeDetector>.Instance.onSwipeLeft -= OnSwipeLeft;
        MSingleton<SwipeDetector>.Instance.onSwipeRight -= OnSwipeRight;
        MSingleton<SwipeDetector>.Instance.onTap -= OnTap;
    }

    private void Update()
    {
        _fsm.FsmUpdate();
    }

    private void FixedUpdate()
    {
        _fsm.FsmFixedUpdate();
    }

    public void OnTap()
    {
        _fsm.FsmTap();
    }

    public void OnSwipeLeft()
    {
        _fsm.FsmSwipeLeft();
    }

    public void OnSwipeRight()
    {
        _fsm.FsmSwipeRight();
    }

    public void OnSwipeUp()
    {
        _fsm.FsmSwipeUp();
    }

    public void OnSwipeDown()
    {
        _fsm.FsmSwipeDown();
    }

    /// <summary>
    /// This goes to the current state; the init, killed and finished states ignore it.
    /// </summary>
    public void OnAttacked()
    {
        _fsm.FsmOnAttacked();
    }
}
