/// <summary>
/// Camera state machine that hands each frame tick and each camera command (speed reset, pause,
/// resume, forced position) to the current state, and does nothing while CurrentState is null.
/// </summary>
public class CameraFsmMachine : PribeNex.FsmBaseMachine<CameraFsmState>
{
    public void FsmUpdate()
    {
        if (CurrentState != null)

            CurrentState.OnUpdateState();
    }

    public void ResetCurrentLerpSpeed()
    {
        if (CurrentState != null)
            CurrentState.ResetCurrentLerpSpeed();
    }

    public void PauseCamera()
    {
        if (CurrentState != null)
            CurrentState.PauseCamera();
    }

    public void ResumeCamera()
    {
        if (CurrentState != null)
            CurrentState.ResumeCamera();
    }

    public void ForceCameraPosition(float x, float y)
    {
        if (CurrentState != null)
            CurrentState.ForceCameraPosition(x, y);
    }
}
