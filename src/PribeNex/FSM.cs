/*
 * Implements a small finite state machine over MonoBehaviour states, with a sample component
 * wiring two states that switch on named transitions. FsmBaseMachine.AddState also initializes a
 * state's transition list, so AddTransition must come after AddState. RunFSM enters the first
 * state. DoTransition then looks up a transition on the current state by ID and switches to its
 * target, calling OnExitState on the old state before OnEnterState on the new one.
 */
using PribeNex;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PribeNex
{
    public class Sample_FSMMachine : MonoBehaviour
    {
        FsmBaseMachine<FsmBaseState> _fsm;

        private Sample_SFMState_A _state_A;
        private Sample_FSMState_B _state_B;

        void Awake()
        {
            _fsm = new FsmBaseMachine<FsmBaseState>();

            _state_A = GetComponent<Sample_SFMState_A>();
            _state_B = GetComponent<Sample_FSMState_B>();

            _fsm.AddState(_state_A);
            _fsm.AddState(_state_B);

            // Transition IDs are the enum names, so PerformTransition reaches them through
            // ToString on Sample_FSM_Transition values.
            _state_A.AddTransition(new FsmTransition(Sample_FSM_Transition.ToB.ToString(), _state_B));
            _state_B.AddTransition(new FsmTransition(Sample_FSM_Transition.ToA.ToString(), _state_A));
        }

        void Start()
        {
            _fsm.RunFSM(_state_A);
        }

        public void PerformTransition(Sample_FSM_Transition transition)
        {
            _fsm.DoTransition(transition.ToString());
        }
    }

    public class Sample_FSMState_B : FsmBaseState
    {
        public override void OnEnterState(string fromState)
        {

        }

        public override void OnExitState(string toState)
        {
        }
    }

    public class Sample_SFMState_A : FsmBaseState
    {
        public override void OnEnterState(string fromState)
        {

        }

        public override void OnExitState(string toState)
        {
        }
    }

    public class FsmBaseMachine<T> where T : FsmBaseState
    {
        private T _currentState;
        private Dictionary<string, T> _states;

        public FsmBaseMachine()
        {
            _states = new Dictionary<string, T>();
        }


        public T CurrentState
        {
            get { return _currentState; }
        }

        public void AddState(T state)
        {
            // States are keyed by stateID. A second state with the same ID is rejected with an
            // error and is not reinitialized.
            if (_states.ContainsKey(state.stateID))
            {
                Debug.LogError(string.Format("State {0} exists", state.stateID));
                return;
            }

            // Passing its own ID leaves stateID unchanged but resets the transition list, so any
            // transitions added earlier are discarded.
            state.InitState(state.stateID);

            _states.Add(state.stateID, state);
        }

        public void RunFSM(T state)
        {
            ChangeState(state);
        }

        public void DoTransition(string transitionID)
        {
            // The transition is looked up only on the current state. An unknown ID is logged by
            // GetTransition and leaves the state unchanged.
            FsmTransition transition = _currentState.GetTransition(transitionID);
            if (transition != null)
            {
                ChangeState(transition.TatgetState as T);
            }
        }

        private void ChangeState(T state)
        {
            // Entering a state that was never added is refused, and the current state stays
            // active.
            if (!_states.ContainsValue(state))
            {
                Debug.LogError(string.Format("State {0} doesn't exist", state.stateID));
                return;
            }


            // The first state entered receives an empty string as fromState, since no state was
            // active before it.
            string fromState = string.Empty;
            if (_currentState != null)
            {
                fromState = _currentState.stateID;

                // The old state is marked inactive and told the target ID before the new state
                // becomes current, so during OnExitState it is still CurrentState.
                _currentState.isActive = false;
                _currentState.OnExitState(state.stateID);
            }

            _currentState = state;
            _currentState.isActive = true;

            _currentState.OnEnterState(fromState);
        }
    }

    public abstract class FsmBaseState : MonoBehaviour
    {
        private List<FsmTransition> _transitions;

        [HideInInspector]
        public bool isActive = false;

        [Header("Unique ID:")]
        public string stateID;

        public List<FsmTransition> Transitions
        {
            get { return _transitions; }
        }

        public void AddTransition(FsmTransition transition)
        {
            // A transition is rejected if either its ID or its target state is already used.
            // AddTransition therefore never adds a second transition with the same ID or the same
            // target.
            FsmTransition existing = _transitions.SingleOrDefault(o => o.ID == transition.ID || o.TatgetState == transition.TatgetState);
            if (existing != null)
            {
                Debug.LogError(string.Format("Transition {0}, exists", transition.ID));
                return;
            }
            _transitions.Add(transition);
        }

        public void InitState(string stateID)
        {
            this.stateID = stateID;
            _transitions = new List<FsmTransition>();
        }

        public FsmTransition GetTransition(string transitionID)
        {
            FsmTransition transition = _transitions.SingleOrDefault(o => o.ID == transitionID);
            if (transition == null)
            {
                Debug.LogError(string.Format("{0}   --- {1} -->   (doesnt exist) ", stateID, transitionID));
                return null;
            }
            return transition;
        }

        public abstract void OnEnterState(string fromState);

        public abstract void OnExitState(string toState);
    }

    public sealed class FsmTransition
    {
        public FsmTransition(string id, FsmBaseState tatgetState)
        {
            ID = id;
            TatgetState = tatgetState;
        }

        public string ID { get; private set; }
        public FsmBaseState TatgetState { get; private set; }
    }
}
