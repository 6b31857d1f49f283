/*
 * Camera state that eases the camera's X toward the player's X and leaves Y and Z alone. The
 * follow speed itself ramps from zero toward a maximum of 6, so tracking starts gently after entry
 * or a reset.
 */
using UnityEngine;

public sealed class CameraStateIdle : CameraFsmState
{
    private float _maxMovementSpeed = 6f;

    private float _currentMovementSpeed;
    private float _xPosition;

    private bool _isPaused;

    private StateMovement _playerMovementState;

    private void Start()
    {
        _playerMovementState = MSingleton<PlayerManager>.Instance.GetComponent<StateMovement>();
        _xPosition = transform.position.x;
    }

    public override void OnUpdateState()
    {
        if (_isPaused)
        {
            return;
        }

        // Example: at 60 fps a speed of 0 becomes 6 × 1/60 = 0.1 after one frame, and each later
        // frame closes a fraction of the remaining gap.
        _currentMovementSpeed = Mathf.Lerp(_currentMovementSpeed, _maxMovementSpeed, Time.deltaTime);
        _xPosition = Mathf.Lerp(_xPosition, _playerMovementState.transform.position.x,
            _currentMovementSpeed * Time.deltaTime);
        transform.position = new Vector3(_xPosition, transform.position.y, transform.position.z);
    }

    public override void ForceCameraPosition(float x, float y)
    {
        transform.position = new Vector3(x, y, transform.position.z);
        _xPosition = x;
    }

    #region State Logic

    public override void OnEnterState(string fromState)
    {
        _currentMovementSpeed = 0;
        // _xPosition is tracked apart from the transform, so it is resynced here and in
        // ForceCameraPosition; otherwise the next update would ease from a stale X.
        _xPosition = transform.position.x;
    }

    public override void OnExitState(string toState)
    {
        _isPaused = false;
    }

    public override void ResetCurrentLerpSpeed()
    {
        _currentMovementSpeed = 0;
    }

    public override void PauseCamera()
    {
        _isPaused = true;
    }

    public override void ResumeCamera()
    {
        _isPaused = false;
    }

    #endregion
}
