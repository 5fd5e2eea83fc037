/*
 * Switches the app between state components listed in the inspector. Activate finds the entry for
 * the requested StateType, makes it current, calls Deactivate on the state being left and then
 * Activate on the new one, and each call receives the other side's type, or None when there is no
 * other side. ActivateWithDelay is a coroutine that waits before switching.
 */
using System.Collections;
using Modules.App.Controller.States.Base;
using Modules.App.Services.Base;
using Modules.App.Services.State.Types;
using UnityEngine;


namespace Modules.App.Services.State
{
    public class StateManager : MonoServiceBase
    {
        [SerializeField]
        private StateBase[] _states;
        private StateBase _previousState;
        private StateBase _currentState;
        
        public StateBase CurrentState { get { return _currentState; } }
        
        private void OnDisable()
        {
            StopAllCoroutines();
        }
        
        public void Activate(StateType stateType)
        {
            StateBase state = GetState(stateType);
            if (state == null)
            {
                return;
            }

            // Both fields are set before the callbacks because DeactivateState reads _currentState
            // as the next type and ActivateState reads _previousState: going from A to B,
            // A.Deactivate receives B's type and B.Activate receives A's. Activating the current
            // state again deactivates and reactivates it.
            _previousState = _currentState;
            _currentState = state;

            DeactivateState(_previousState);
            ActivateState(_currentState);
        }

        /// <summary>
        /// When started through this component's StartCoroutine, OnDisable cancels it before the
        /// switch happens.
        /// </summary>
        public IEnumerator ActivateWithDelay(StateType stateType, float delay)
        {
            yield return new WaitForSeconds(delay);
            Activate(stateType);
        }

        /// <summary>
        /// Linear search returning the first match, or null when the array is unset or holds no
        /// entry of that type.
        /// </summary>
        private StateBase GetState(StateType stateType)
        {
            if (_states == null)
            {
                return null;
            }

            StateBase state = null;
            int stateIterator = 0;
            int numberOfStates = _states.Length;

            while (stateIterator < numberOfStates)
            {
                StateBase currentState = _states[stateIterator];
                if (currentState.StateType == stateType)
                {
                    state = currentState;
                    break;
                }

                stateIterator++;
            }

            return state;
        }

        private void ActivateState(StateBase state)
        {
            if (state == null)
            {
                return;
            }

            StateType previousStateType = _previousState != null ? _previousState.StateType : StateType.None;
            state.Activate(previousStateType);
        }

        private void DeactivateState(StateBase state)
        {
            if (state == null)
            {
                return;
            }

            StateType nextState = _currentState != null ? _currentState.StateType : StateType.None;
            state.Deactivate(nextState);
        }
    }
}
