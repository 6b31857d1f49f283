/// <summary>
/// Base for camera states: subclasses supply the frame update and the pause, resume, speed-reset
/// and forced-position handling, while the enter and exit hooks default to doing nothing.
/// </summary>
public abstract class CameraFsmState : PribeNex.FsmBaseState
{
    public abstract void OnUpdateState();
    public abstract void ResetCurrentLerpSpeed();
    public abstract void PauseCamera();
    public abstract void ResumeCamera();
    public abstract void ForceCameraPosition(float x, float y);

    public override void OnEnterState(string fromState)
    {
    }

    public override void OnExitState(string toState)
    {
    }
}
