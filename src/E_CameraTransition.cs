/// <summary>
/// Transitions that switch the camera between its idle and movement states.
/// </summary>
public enum E_CameraTransition{toIdle, toMovement}
