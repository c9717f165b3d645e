// Replacement for the Ixberex framework: the finite state machine the game's guests run on.
using System.Collections.Generic;
using SydaTia.Game;

namespace Ixberex
{
    public abstract class FSMState
    {
        protected FSMSystem fsm;
        protected StateID stateID;
        private readonly Dictionary<Transition, StateID> m_Transitions = new Dictionary<Transition, StateID>();

        protected FSMState(FSMSystem fsm) { this.fsm = fsm; }

        public StateID State { get { return stateID; } }

        public void AddTransition(Transition trans, StateID id) { m_Transitions[trans] = id; }

        internal bool TryGetTarget(Transition trans, out StateID id) { return m_Transitions.TryGetValue(trans, out id); }

        public virtual void DoBeforeEntering() { }

        public virtual void DoBeforeLeaving() { }

        public abstract void Reason();

        public abstract void Act();
    }

    // The new state is current before its DoBeforeEntering runs, so a transition made from there
    // leaves it at once.
    public class FSMSystem
    {
        private readonly Dictionary<StateID, FSMState> m_States = new Dictionary<StateID, FSMState>();

        public FSMState CurrentState { get; private set; }

        public void AddState(FSMState state) { m_States[state.State] = state; }

        public void Start(StateID id)
        {
            CurrentState = m_States[id];
            CurrentState.DoBeforeEntering();
        }

        public void PerformTransition(Transition trans)
        {
            StateID id;
            if (!CurrentState.TryGetTarget(trans, out id))
            {
                Log.e("FSM: state " + CurrentState.State + " has no transition " + trans);
                return;
            }
            CurrentState.DoBeforeLeaving();
            CurrentState = m_States[id];
            CurrentState.DoBeforeEntering();
        }

        public void Update()
        {
            CurrentState.Reason();
            CurrentState.Act();
        }
    }
}
