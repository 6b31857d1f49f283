/*
 * Builds the camera's two-state machine in Awake from the idle and movement components on this
 * object, starts it idle and ticks it every Update. Pause, resume, speed reset and forced
 * positioning go to whichever state is current. Eased Y and Z moves run here in a coroutine, and
 * each entry point first stops the previous coroutine, so only one runs at a time.
 */
using System.Collections;
using UnityEngine;

public class CameraController : MSingleton<CameraController>
{
    private CameraFsmMachine _fsm;

    private CameraStateIdle _stateIdle;
    private CameraStateMovement _stateMovement;

    public override void Awake()
    {
        base.Awake();
        _fsm = new CameraFsmMachine();

        _stateIdle = GetComponent<CameraStateIdle>();
        _stateMovement = GetComponent<CameraStateMovement>();

        _fsm.AddState(_stateIdle);
        _fsm.AddState(_stateMovement);

        // Both transition names are registered on both states, self-transitions included, so each
        // state has an entry for either name.
        _stateIdle.AddTransition(new PribeNex.FsmTransition(E_CameraTransition.toMovement.ToString(), _stateMovement));
        _stateIdle.AddTransition(new PribeNex.FsmTransition(E_CameraTransition.toIdle.ToString(), _stateIdle));
        _stateMovement.AddTransition(new PribeNex.FsmTransition(E_CameraTransition.toIdle.ToString(), _stateIdle));
        _stateMovement.AddTransition(new PribeNex.FsmTransition(E_CameraTransition.toMovement.ToString(), _stateMovement));

        _fsm.RunFSM(_stateIdle);
    }

    public void PerformCameraStateTransition(E_CameraTransition transition)
    {
        _fsm.DoTransition(transition.ToString());
    }

    public void ResetCurrentLerpSpeed()
    {
        _fsm.ResetCurrentLerpSpeed();
    }

    public void PauseCamera()
    {
        _fsm.PauseCamera();
    }

    public void ResumeCamera()
    {
        _fsm.ResumeCamera();
    }

    private void Update()
    {
        _fsm.FsmUpdate();
    }

    public void ForceCameraPosition(float x, float y)
    {
        _fsm.ForceCameraPosition(x, y);
        // Stopping the Y/Z coroutine keeps it from overwriting the forced position on later
        // frames.
        StopCoroutine(nameof(SetNewYPosOverTime));
    }

    public void SetYPosImmediately(float Ypos)
    {
        StopCoroutine(nameof(SetNewYPosOverTime));
        transform.position = new Vector3(transform.position.x, Ypos, transform.position.z);
    }

    public void SetNewYPos(CameraLerpData data)
    {
        StopCoroutine(nameof(SetNewYPosOverTime));
        // It is started by method name so that the name-based StopCoroutine calls above can cancel
        // it.
        StartCoroutine(nameof(SetNewYPosOverTime), data);
    }

    private IEnumerator SetNewYPosOverTime(CameraLerpData data)
    {
        float startTime = Time.time;
        float startY = transform.position.y;
        float startZ = transform.position.z;
        // If lerpTime is zero or negative the loop is skipped, so nothing divides by zero and the
        // camera snaps straight to the target.
        while (Time.time < startTime + data.lerpTime)
        {
            // Example: with lerpTime 2 and 1 second elapsed, t is 0.5, halfway between the start
            // and the target.
            float t = (Time.time - startTime) / data.lerpTime;
            float newY = Mathf.Lerp(startY, data.yValue, t);
            float newZ = Mathf.Lerp(startZ, data.zValue, t);
            transform.position = new Vector3(transform.position.x, newY, newZ);
            yield return null;
        }

        transform.position = new Vector3(transform.position.x, data.yValue, data.zValue);
    }
}
