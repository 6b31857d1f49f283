namespace PribeNex
{
    /// <summary>
    /// Transitions of the sample state machine: to state A or to state B.
    /// </summary>
    public enum Sample_FSM_Transition { ToA, ToB }
}
