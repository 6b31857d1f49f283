/// <summary>
/// Transitions a state machine can request, from init through to finish.
/// </summary>
public enum E_FsmTransition{ toInit, toMovement, toKilled, toTeleporting, toFinish }
