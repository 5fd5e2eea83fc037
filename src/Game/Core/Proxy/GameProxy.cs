/*
 * Gives outside code a single entry point into the game. Commands are forwarded as signal
 * dispatches: initialize, start, continue, release, extra moves, power-ups, input approval,
 * control changes and tutorial steps. A few queries read models or the grid service directly. The
 * commands return nothing to the caller; the handler of each signal does the work.
 */
using Modules.Game.Core.Context;
using Modules.Game.Core.Context.Scope.Signals;
using Modules.Game.Core.Data.Objects.VO.Initialize;
using Modules.Game.Core.Data.Types.Enum.Game;
using Modules.Game.Core.Proxy.Base;
using m3core.v3.cmp;
using m3core.v3.type;
using UnityEngine;

namespace Modules.Game.Core.Proxy
{
    public class GameProxy : ProxyBase
    {
        public GameProxy(GameContext gameContext) : base(gameContext)
        {

        }


        public EventSignalScope EventSignalScope
        {
            get { return _gameContext.EventSignalScope; }
        }


        #region Public members

        public void Initialize(InitializeGameVO payload)
        {
            _initializeGameSignal
                .Dispatch(payload);
        }


        public void Start(float delay)
        {
            _startGameSignal
                .Dispatch(delay);
        }


        public void Continue(float delay)
        {
            _continueGameSignal
                .Dispatch(delay);
        }


        /// <summary>
        /// Unlike the models' Release, this clears no state in this class; it only dispatches the
        /// release signal.
        /// </summary>
        public void Release()
        {
            _releaseGameSignal
                .Dispatch();
        }


        public void AddPlayerExtraMoves()
        {
            _addPlayerExtraMovesSignal
                .Dispatch();
        }


        public void ActivatePowerUp(TypePower typePower)
        {
            _activatePowerUpSignal
                .Dispatch(typePower);
        }


        public void DeactivatePowerUp()
        {
            _deactivatePowerUpSignal
                .Dispatch();
        }


        /// <summary>
        /// Reads the power-up model directly instead of going through a signal, and returns
        /// TypePower.NO_POWER when that model has been reset.
        /// </summary>
        public TypePower GetActivatedPowerUp()
        {
            return _powerUpModel.ActivePowerUp;
        }


        /// <summary>
        /// Approve and cancel share one signal and differ only in the boolean payload: true here,
        /// false in CancelInput.
        /// </summary>
        public void ApproveInput()
        {
            _approveInputSelectionSignal
                .Dispatch(true);
        }


        public void CancelInput()
        {
            _approveInputSelectionSignal
                .Dispatch(false);
        }


        public void ChangeGameControl(GameControlType controlType)
        {
            _changeGameControlSignal
                .Dispatch(controlType);
        }


        public GameControlType GetGameControl()
        {
            return _gameStateModel.Control;
        }


        /// <summary>
        /// Returns the grid's TotalSize unchanged.
        /// </summary>
        public Vector2 GetFieldSize()
        {
            var grid = _fieldModel.Grid;

            var gridSize = grid.TotalSize;

            var fieldSize = gridSize;

            return fieldSize;
        }


        public Vector2 GetPosition(PVector2 coord)
        {
            return _gridService
                .GetPosition(coord);
        }


        /// <summary>
        /// Starts from step 0 through the overload below.
        /// </summary>
        public void StartTutorial()
        {
            var step = 0;
            StartTutorial(step);
        }


        public void StartTutorial(int step)
        {
            _startTutorialSingal
                .Dispatch(step);
        }


        public void ChangeTutorialStep()
        {
            _changeTutorialStepSignal
                .Dispatch();
        }

        #endregion
    }
}
