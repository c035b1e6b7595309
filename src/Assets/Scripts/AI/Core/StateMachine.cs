/*
 * Drives an owner through one current state plus an optional global state, and passes the owner
 * into every state call. Update runs the global state before the current one. ChangeState exits
 * the old state, enters the new one and then raises ChangeStateEvent. Messages go to the current
 * state first and then to the global one.
 */
using System;

namespace Superstition.AI
{
    public class StateMachine<T> : IStateMachine where T : class
    {
        private readonly T _owner;
        private IState<T> _previousState;
        private IState<T> _currentState;

        public event Action<IState<T>> ChangeStateEvent;

        public IState<T> PreviousState
        {
            get { return _previousState; }
        }

        public IState<T> CurrentState
        {
            get { return _currentState; }
        }

        public IState<T> GlobalState { get; private set; }

        public StateMachine(T owner)
        {
            _owner = owner;
            _previousState = null;
            _currentState = null;
            GlobalState = null;
        }

        /// <summary>
        /// Enters the new global state at once; any earlier global state is replaced without its
        /// Exit being called.
        /// </summary>
        public void SetGlobalState(IState<T> globalState)
        {
            GlobalState = globalState;
            globalState.Enter(_owner);
        }

        public void Update()
        {
            if (GlobalState != null)
            {
                GlobalState.Execute(_owner);
            }

            if (CurrentState != null)
            {
                CurrentState.Execute(_owner);
            }
        }

        public void ChangeState(IState<T> nextState)
        {
            if (nextState == null)
            {
                throw new InvalidOperationException("can't move to a null state");
            }

            // Saved before the exit so RevertToPrevious can return to it; if no state was set yet,
            // previous becomes null and a later revert throws.
            _previousState = _currentState;

            if(_previousState != null)
            {
                _previousState.Exit(_owner);
            }
            
            _currentState = nextState;
            _currentState.Enter(_owner);
            
            if (ChangeStateEvent != null)
            {
                ChangeStateEvent(nextState);
            }
        }

        public void RevertToPrevious()
        {
            ChangeState(_previousState);
        }

        /// <summary>
        /// The states' return values are ignored, and the method always reports true.
        /// </summary>
        public bool HandleMessage(Message message)
        {
            if (CurrentState != null)
            {
                CurrentState.OnMessage(_owner, message);
            }

            if (GlobalState != null)
            {
                GlobalState.OnMessage(_owner, message);
            }

            return true;
        }

        public bool IsInState<W>() where W : IState<T>
        {
            return CurrentState.GetType().IsAssignableFrom(typeof (W));
        }
    }
}
