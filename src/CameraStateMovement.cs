/*
 * Camera state that follows the player's X with a look-ahead offset. Each frame, both the offset
 * size and the follow speed ease toward limits taken from GameData's config. The offset is
 * multiplied by the player's xDirection, so the direction the player runs decides which side the
 * camera leads on.
 */
using UnityEngine;

public sealed class CameraStateMovement : CameraFsmState
{
    private float _currentMovementSpeed;
    private float _xPosition;
    private float _xPositionTarget;
    private bool _isPaused;

    private StateMovement _playerMovementState;

    private void Start()
    {
        _playerMovementState = MSingleton<PlayerManager>.Instance.GetComponent<StateMovement>();
    }

    public override void OnUpdateState()
    {
        if (_isPaused)
        {
            return;
        }

        // Example: with camera_max_X_distance 4 at 60 fps, a target of 0 becomes about 0.067 after
        // one frame.
        _xPositionTarget = Mathf.Lerp(_xPositionTarget, MSingleton<GameData>.Instance.config.camera_max_X_distance,
            Time.deltaTime);
        float targetXOffset = _playerMovementState.xDirection * _xPositionTarget;

        _currentMovementSpeed =
            Mathf.Lerp(_currentMovementSpeed, MSingleton<GameData>.Instance.config.camera_max_Speed, Time.deltaTime);
        _xPosition = Mathf.Lerp(_xPosition, _playerMovementState.transform.position.x + targetXOffset,
            _currentMovementSpeed * Time.deltaTime);
        transform.position = new Vector3(_xPosition, transform.position.y, transform.position.z);
    }

    public override void ForceCameraPosition(float x, float y)
    {
        // Zeroing the speed makes following restart slowly after the jump instead of at full
        // speed.
        _currentMovementSpeed = 0;
        transform.position = new Vector3(x, y, transform.position.z);
        _xPosition = x;
    }

    #region State Logic

    public override void OnEnterState(string fromState)
    {
        // Only the X position is resynced here. The speed carries over unless
        // ResetCurrentLerpSpeed or ForceCameraPosition zero it.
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
