/*
 * Turns touch gestures into selections of field cells and keeps the selection, its validation and
 * the active power-up in their models. Swipes are read only when no power-up is active, and taps
 * only when one is; both are read only on the player's turn. Each gesture is mapped from screen to
 * grid, stored by Select and reported as validated or not. Approval then sends the selected cells
 * with their elements' ids, and reset clears them. Gesture handlers are attached when a game is
 * initialized and detached when it is released, which Release also does.
 */
using HedgehogTeam.EasyTouch;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.type;
using Modules.Game.Core.Context;
using Modules.Game.Core.Data.Objects.Grid.Base;
using Modules.Game.Core.Data.Objects.VO.Initialize;
using Modules.Game.Core.Data.Types.Enum.Game;
using Modules.Game.Core.Data.Types.Enum.Input;
using UnityEngine;

namespace Modules.Game.Core.Controller.Command
{
    /// <summary>
    /// The player's input: a swipe from a piece selects it and its neighbour in the swipe's
    /// direction (a swap), a tap selects a cell for the active power-up; the selection is
    /// validated, approved or reset, and the power-ups are switched on and off.
    /// </summary>
    public class InputCommands : CommandBase
    {
        /// <summary>
        /// Kept so that ReleaseGame can detach the same handlers InitializeGame attached. It is
        /// null between games.
        /// </summary>
        private Common.Managers.Input.EasyTouchInputManager _inputManager;

        public InputCommands(GameContext gameContext) : base(gameContext)
        {
        }

        public override void Initialize()
        {
            _initializeGameSignal.AddListener(InitializeGame);
            _releaseGameSignal.AddListener(ReleaseGame);
            _activatePowerUpSignal.AddListener(ActivatePowerUp);
            _deactivatePowerUpSignal.AddListener(DeactivatePowerUp);
            _approveInputSelectionSignal.AddListener(ApproveInputSelection);
            _resetInputSelectionSignal.AddListener(ResetInputSelection);
            _highlightPowerUpAffectSignal.AddListener(HighlightPowerUpAffect);
        }

        public override void Release()
        {
            // Detaching the gestures first stops touches from reaching this command once its
            // signals are unbound.
            ReleaseGame();
            _initializeGameSignal.RemoveListener(InitializeGame);
            _releaseGameSignal.RemoveListener(ReleaseGame);
            _activatePowerUpSignal.RemoveListener(ActivatePowerUp);
            _deactivatePowerUpSignal.RemoveListener(DeactivatePowerUp);
            _approveInputSelectionSignal.RemoveListener(ApproveInputSelection);
            _resetInputSelectionSignal.RemoveListener(ResetInputSelection);
            _highlightPowerUpAffectSignal.RemoveListener(HighlightPowerUpAffect);
        }

        private void InitializeGame(InitializeGameVO payload)
        {
            _inputManager = payload.InputSettings.InputManager;
            // With no input manager in the settings, no gesture is handled for that game.
            if (_inputManager != null)
            {
                _inputManager.OnSwipeStart += SwipeStart;
                _inputManager.OnSwipeEnd += SwipeEnd;
                _inputManager.OnSimpleTap += SimpleTap;
            }
        }

        private void ReleaseGame()
        {
            if (_inputManager != null)
            {
                _inputManager.OnSwipeStart -= SwipeStart;
                _inputManager.OnSwipeEnd -= SwipeEnd;
                _inputManager.OnSimpleTap -= SimpleTap;
            }
            // Clearing it makes any later ReleaseGame, such as Release after the release signal,
            // do nothing.
            _inputManager = null;
        }

        #region Touches

        private bool IsPlayerTurn => _gameStateModel.Control == GameControlType.Player;

        private void SwipeStart(Gesture gesture)
        {
            // Only the start point is kept here; the swipe's direction is worked out from it when
            // the swipe ends.
            _inputModel.StartPosition = gesture.position;
        }

        private void SwipeEnd(Gesture gesture)
        {
            // Swipes are swaps, so they are ignored while a power-up waits for taps.
            if (!IsPlayerTurn || _powerUpModel.HasActivePowerUp)
            {
                return;
            }
            GridCoord from = CoordAt(_inputModel.StartPosition);
            if (from.Equals(GridCoord.None))
            {
                return;
            }
            Vector2 delta = gesture.position - _inputModel.StartPosition;
            // The axis with the larger drag wins, and a tie goes horizontal. Screen up means a
            // smaller row. A drag of (30, -80) gives di = 1, dj = 0, the cell one row down. A drag
            // of (50, 50) gives di = 0, dj = 1, the cell to the right.
            int di = Mathf.Abs(delta.y) > Mathf.Abs(delta.x) ? (delta.y > 0 ? -1 : 1) : 0;
            int dj = di == 0 ? (delta.x > 0 ? 1 : -1) : 0;

            // The neighbour may lie outside the field. Select then finds no box there and reports
            // the swap as not validated.
            Select(CoreInputType.Swap, new PVector2(from.Row, from.Col), new PVector2(from.Row + di, from.Col + dj));
        }

        private void SimpleTap(Gesture gesture)
        {
            if (!IsPlayerTurn || !_powerUpModel.HasActivePowerUp)
            {
                return;
            }
            GridCoord at = CoordAt(gesture.position);
            if (at.Equals(GridCoord.None))
            {
                return;
            }
            PVector2 coord = new PVector2(at.Row, at.Col);
            var selection = _inputSelectionModel.Selection;
            // A two-cell power-up takes its cells from two taps. When one cell is already held,
            // the new tap is paired with it. Otherwise, including right after a full pair, the tap
            // starts a new one-cell selection.
            if (_coreProviderService.GetCoreInputType() == CoreInputType.PowerupSwapTwo && selection.size == 1)
            {
                Select(CoreInputType.PowerupSwapTwo, selection[0], coord);
                return;
            }
            Select(_coreProviderService.GetCoreInputType(), coord);
        }

        private GridCoord CoordAt(Vector2 screenPosition)
        {
            Camera camera = _inputModel.InputCamera;
            // Without a camera, the screen position is used directly as the world point.
            Vector3 world = camera != null ? camera.ScreenToWorldPoint(screenPosition) : (Vector3)screenPosition;
            Transform stage = _gameSettingsModel.FieldSettings.Stage;
            // The grid works in the stage's local space, so the point is moved into it first. A
            // point outside the field yields GridCoord.None.
            Vector3 local = stage != null ? stage.InverseTransformPoint(world) : world;
            return _fieldModel.Grid.GetCoordsByPosition(local);
        }

        /// <summary>
        /// Keeps the selection and reports whether the core would take it: a swap needs two
        /// pieces next to each other, a power-up what the power-up itself accepts.
        /// </summary>
        private void Select(CoreInputType inputType, params PVector2[] coords)
        {
            var selection = _inputSelectionModel.Selection;
            // The selection is replaced, never added to, so it holds exactly the cells of this
            // call.
            selection.Clear();
            foreach (PVector2 coord in coords)
            {
                selection.Add(coord);
            }

            bool isValidated;
            if (inputType == CoreInputType.Swap)
            {
                IField field = _coreModel.CoreLogic.field;
                IBox first = field.getBox(coords[0]);
                IBox second = field.getBox(coords[1]);
                // Only the presence of an element in both cells is checked here. Adjacency comes
                // from SwipeEnd, which builds the second cell as a neighbour of the first.
                isValidated = first != null && second != null && first.element != null && second.element != null;
            }
            else
            {
                // The active power-up is looked up in the core; if the core has none for it, the
                // selection is invalid.
                IPowerUp powerUp = _coreModel.CoreLogic.powerUpManager.findPowerUp(_powerUpModel.ActivePowerUp);
                isValidated = powerUp != null && (inputType == CoreInputType.PowerupSwapTwo && coords.Length == 1
                    ? powerUp.isInputable(coords[0])
                    : powerUp.valid(coords) == TypeInputResult.CORRECT);
                // The first cell of a two-cell power-up is kept without storing or reporting any
                // validation. The report comes with the second cell.
                if (inputType == CoreInputType.PowerupSwapTwo && coords.Length == 1)
                {
                    return;
                }
            }
            _inputSelectionModel.IsValidated = isValidated;
            _inputSelectionValidationSuccessSignal.Dispatch(inputType, isValidated);
        }

        #endregion

        #region Selection

        private void ApproveInputSelection(bool isApproved)
        {
            var selection = _inputSelectionModel.Selection;
            // Ids follow the selection's order; a cell without an element gets -1.
            var coords = new PVector2[selection.size];
            var ids = new int[selection.size];
            for (int i = 0; i < selection.size; i++)
            {
                coords[i] = selection[i];
                IBox box = _coreModel.CoreLogic.field.getBox(coords[i]);
                ids[i] = box != null && box.element != null ? box.element.id : -1;
            }
            CoreInputType inputType = _coreProviderService.GetCoreInputType();
            // An empty selection is approved only for PowerupShuffle, which needs no cell. A swap
            // approved with nothing selected is sent as not approved.
            _inputSelectionApprovingSuccessSignal.Dispatch(ids, coords, inputType, isApproved && (selection.size > 0 || inputType == CoreInputType.PowerupShuffle));
        }

        private void ResetInputSelection()
        {
            _inputSelectionModel.Selection.Clear();
            _inputSelectionModel.IsValidated = false;
            _gameContext.EventSignalScope.InputSelectionResetSuccessSignal.Dispatch();
        }

        /// <summary>
        /// A power-up's selection waits for the player's approval.
        /// </summary>
        private void HighlightPowerUpAffect()
        {
            _gameContext.EventSignalScope.InputApprovingAwaitingSignal.Dispatch(_coreProviderService.GetCoreInputType());
        }

        #endregion

        #region Power-ups

        private void ActivatePowerUp(TypePower power)
        {
            _powerUpModel.ActivePowerUp = power;
            _powerUpModel.NeedValidateInput = true;
            // Clearing drops any earlier swipe or power-up cells, so the new power-up starts from
            // an empty selection.
            _inputSelectionModel.Selection.Clear();
            _powerUpActivationSuccessSignal.Dispatch(power, true, _powerUpModel.NeedValidateInput);

            // Shuffle needs no target, so it is validated at once with an empty selection instead
            // of waiting for a tap.
            if (power == TypePower.POWER_UP_SHUFFLE)
            {
                Select(CoreInputType.PowerupShuffle);
            }
        }

        private void DeactivatePowerUp()
        {
            // The old power-up is read before the reset so the deactivation signal names the one
            // switched off.
            TypePower power = _powerUpModel.ActivePowerUp;
            _powerUpModel.ActivePowerUp = TypePower.NONE;
            _powerUpModel.NeedValidateInput = false;
            _powerUpDeactivationSuccessSignal.Dispatch(power);
        }

        #endregion
    }
}
