/*
 * The state machine FsmManager creates: its states keyed by type, the current state, and the
 * per-frame and shutdown steps the manager drives.
 */
using System;
using System.Collections.Generic;

namespace Tiny.Fsm
{
    internal sealed class Fsm<T> : IFsm<T>, IFsmUpdater where T : class
    {
        private readonly Dictionary<Type, FsmState<T>> m_States = new Dictionary<Type, FsmState<T>>();
        private FsmState<T> m_CurrentState;

        public Fsm(string name, T owner, FsmState<T>[] states)
        {
            Name = name;
            Owner = owner;
            foreach (FsmState<T> state in states)
            {
                // States are keyed by concrete type, so passing two states of the same class makes
                // Add throw ArgumentException.
                m_States.Add(state.GetType(), state);
            }

            // OnInit runs in a second pass, after Name, Owner and every state are registered.
            foreach (FsmState<T> state in states)
            {
                state.OnInit(this);
            }
        }

        public string Name { get; private set; }

        public T Owner { get; private set; }

        /// <summary>
        /// Enters TState without calling OnLeave on any current state; only ChangeState and
        /// Shutdown do that.
        /// </summary>
        public void Start<TState>() where TState : FsmState<T>
        {
            m_CurrentState = GetState(typeof(TState));
            m_CurrentState.OnEnter(this);
        }

        public void ChangeState<TState>() where TState : FsmState<T>
        {
            // The lookup comes before OnLeave, so an unknown state type throws while the current
            // state is still active and unchanged.
            FsmState<T> state = GetState(typeof(TState));
            if (m_CurrentState != null)
            {
                m_CurrentState.OnLeave(this, false);
            }

            m_CurrentState = state;
            m_CurrentState.OnEnter(this);
        }

        public void Update(float elapseSeconds, float realElapseSeconds)
        {
            if (m_CurrentState != null)
            {
                m_CurrentState.OnUpdate(this, elapseSeconds, realElapseSeconds);
            }
        }

        public void Shutdown()
        {
            if (m_CurrentState != null)
            {
                // The current state is cleared before OnLeave runs, so Update does nothing
                // afterward and a second Shutdown returns at once.
                FsmState<T> state = m_CurrentState;
                m_CurrentState = null;
                state.OnLeave(this, true);
            }
        }

        private FsmState<T> GetState(Type stateType)
        {
            FsmState<T> state;
            if (!m_States.TryGetValue(stateType, out state))
            {
                // An unregistered type throws, for example with "FSM 'Room' has no state
                // Build_Put".
                throw new InvalidOperationException("FSM '" + Name + "' has no state " + stateType.Name);
            }

            return state;
        }
    }

    /// <summary>
    /// Untyped view of Fsm&lt;T&gt; that lets FsmManager keep machines with different owner types
    /// in one list.
    /// </summary>
    internal interface IFsmUpdater
    {
        void Update(float elapseSeconds, float realElapseSeconds);

        void Shutdown();
    }
}
