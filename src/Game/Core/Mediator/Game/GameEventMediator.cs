/*
 * Connects the game's step signals into one turn loop. Each handler takes the result of a core
 * process, an input step or a handling step, and dispatches the signal for the next step. Board
 * changes run fill, then matches, then a target-state check. While the game is still playing, any
 * packages are handled and lead back to fill; an empty result starts the possible-steps search,
 * which either opens a player turn or asks for a shuffle. Player input goes from validation
 * through approval, processing and handling into match processing. A win runs boosters, then
 * fireworks if needed, before finishing, and Initialize and Release add and remove the same 21
 * handlers, so they must be called in pairs.
 */
using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.game.api;
using m3core.v3.game.cmp;
using m3core.v3.type;
using Modules.Game.Core.Context;
using Modules.Game.Core.Data.Objects.Core.Packet.Impl;
using Modules.Game.Core.Data.Types.Enum.Game;
using Modules.Game.Core.Data.Types.Enum.Input;
using Modules.Game.Core.Mediator.Base;

namespace Modules.Game.Core.Mediator.Game
{
    /// <summary>
    /// Keeps no state of its own. Every decision uses only the handler arguments, except in
    /// BoostersProcessSuccess, which also reads _gameStateModel.NeedFireworks.
    /// </summary>
    public class GameEventMediator : MediatorBase
    {
        #region Constructors

        public GameEventMediator(GameContext gameContext) : base(gameContext)
        {
        }

        #endregion

        #region Initialize/Release

        /// <summary>
        /// Each listener added here is removed in Release in the same order. When a signal is added
        /// or dropped, change both lists together.
        /// </summary>
        public override void Initialize()
        {
            _gameControlChangedSignal.AddListener(GameControlChanged);
            _powerUpActivationSuccessSignal.AddListener(PowerUpActivationSuccess);
            _powerUpDeactivationSuccessSignal.AddListener(PowerUpDeactivationSuccess);
            _inputSelectionValidationSuccessSignal.AddListener(InputSelectionValidationSuccess);
            _inputSelectionApprovingSuccessSignal.AddListener(InputSelectionApprovingSuccess);
            _fillProcessSuccessSignal.AddListener(FillProcessSuccess);
            _inputProcessSuccessSignal.AddListener(InputProcessSuccess);
            _possibleStepsProcessSuccessSignal.AddListener(PossibleStepsProcessSuccess);
            _shuffleProcessSuccessSignal.AddListener(ShuffleProcessSuccess);
            _matchesProcessSuccessSignal.AddListener(MatchesProcessSuccess);
            _boostersProcessSuccessSignal.AddListener(BoostersProcessSuccess);
            _fireworksProcessSuccessSignal.AddListener(FireworksProcessSuccess);
            _gameStillPlayingSignal.AddListener(GameStillPlaying);
            _gameSuccessCompletionSignal.AddListener(GameSuccessCompletion);
            _gameFailureCompletionSignal.AddListener(GameFailureCompletion);
            _fillHandlingSuccessSignal.AddListener(FillHandlingSuccess);
            _inputHandlingStartedSignal.AddListener(InputHandlingStarted);
            _inputHandlingSuccessSignal.AddListener(InputHandlingSuccess);
            _shuffleHandlingSuccessSignal.AddListener(ShuffleHandlingSuccess);
            _packagesHandlingSuccessSignal.AddListener(PackagesHandlingSuccess);
            _tutorialStepChangedSignal.AddListener(TutorialStepChanged);
        }

        public override void Release()
        {
            _gameControlChangedSignal.RemoveListener(GameControlChanged);
            _powerUpActivationSuccessSignal.RemoveListener(PowerUpActivationSuccess);
            _powerUpDeactivationSuccessSignal.RemoveListener(PowerUpDeactivationSuccess);
            _inputSelectionValidationSuccessSignal.RemoveListener(InputSelectionValidationSuccess);
            _inputSelectionApprovingSuccessSignal.RemoveListener(InputSelectionApprovingSuccess);
            _fillProcessSuccessSignal.RemoveListener(FillProcessSuccess);
            _inputProcessSuccessSignal.RemoveListener(InputProcessSuccess);
            _possibleStepsProcessSuccessSignal.RemoveListener(PossibleStepsProcessSuccess);
            _shuffleProcessSuccessSignal.RemoveListener(ShuffleProcessSuccess);
            _matchesProcessSuccessSignal.RemoveListener(MatchesProcessSuccess);
            _boostersProcessSuccessSignal.RemoveListener(BoostersProcessSuccess);
            _fireworksProcessSuccessSignal.RemoveListener(FireworksProcessSuccess);
            _gameStillPlayingSignal.RemoveListener(GameStillPlaying);
            _gameSuccessCompletionSignal.RemoveListener(GameSuccessCompletion);
            _gameFailureCompletionSignal.RemoveListener(GameFailureCompletion);
            _fillHandlingSuccessSignal.RemoveListener(FillHandlingSuccess);
            _inputHandlingStartedSignal.RemoveListener(InputHandlingStarted);
            _inputHandlingSuccessSignal.RemoveListener(InputHandlingSuccess);
            _shuffleHandlingSuccessSignal.RemoveListener(ShuffleHandlingSuccess);
            _packagesHandlingSuccessSignal.RemoveListener(PackagesHandlingSuccess);
            _tutorialStepChangedSignal.RemoveListener(TutorialStepChanged);
        }

        #endregion

        #region Signals handling methods

        /// <summary>
        /// Only a switch to Player control refreshes player activity; a switch to Game control
        /// dispatches nothing.
        /// </summary>
        private void GameControlChanged(GameControlType control)
        {
            if (control == GameControlType.Player)
            {
                _updatePlayerActivitySignal.Dispatch();
            }
        }

        #region Power ups

        /// <summary>
        /// Only a successful activation refreshes player activity; when isActivated is false this
        /// handler does nothing.
        /// </summary>
        private void PowerUpActivationSuccess(TypePower powerUpType, bool isActivated, bool needValidate)
        {
            if (isActivated)
            {
                _updatePlayerActivitySignal.Dispatch();
            }
        }

        /// <summary>
        /// Unlike activation, a deactivation refreshes player activity with no condition.
        /// </summary>
        private void PowerUpDeactivationSuccess(TypePower powerUpType)
        {
            _updatePlayerActivitySignal.Dispatch();
        }

        #endregion
        #region Input selection

        /// <summary>
        /// A failed validation ends the chain here with nothing dispatched. Input types not listed
        /// in the switch are ignored in the same way.
        /// </summary>
        private void InputSelectionValidationSuccess(CoreInputType coreInputType, bool isValidated)
        {
            if (!isValidated)
            {
                return;
            }

            switch (coreInputType)
            {
                // A swap needs no extra confirmation, so approval is requested at once with true.
                case CoreInputType.Swap:
                    _approveInputSelectionSignal.Dispatch(true);
                    break;
                case CoreInputType.PowerupRemoveOne:
                case CoreInputType.PowerupRemoveLine:
                case CoreInputType.PowerupSwapTwo:
                case CoreInputType.PowerupRemove3Group3x3:
                case CoreInputType.PowerupShuffle:
                    // For the five power-up input types, control passes to the game and the area
                    // the power-up will affect is highlighted.
                    _changeGameControlSignal.Dispatch(GameControlType.Game);
                    _highlightPowerUpAffectSignal.Dispatch();
                    break;
            }
        }

        /// <summary>
        /// The selection is reset first in both branches, so it never outlives the approval
        /// decision.
        /// </summary>
        private void InputSelectionApprovingSuccess(int[] inputIds, PVector2[] coords, CoreInputType inputType, bool isApproved)
        {
            _resetInputSelectionSignal.Dispatch();

            if (isApproved)
            {
                _processInputSignal.Dispatch(inputIds, coords, inputType);
            }
            else
            {
                // A rejected power-up input also deactivates the power-up. A rejected swap only
                // gives control back to the player.
                if (inputType != CoreInputType.Swap)
                {
                    _deactivatePowerUpSignal.Dispatch();
                }

                _changeGameControlSignal.Dispatch(GameControlType.Player);
            }
        }

        #endregion
        #region Core process

        /// <summary>
        /// Null or empty fill instructions skip fill handling. The fill-handling success signal is
        /// dispatched directly; this mediator listens to that signal, so FillHandlingSuccess goes
        /// straight on to match processing.
        /// </summary>
        private void FillProcessSuccess(CoreFillPacket packet)
        {
            List<TrafficInstruction> fillInstructions = packet.FillInstructions;

            if (fillInstructions == null || fillInstructions.Count == 0)
            {
                _fillHandlingSuccessSignal.Dispatch();
            }
            else
            {
                _handleFillSignal.Dispatch(fillInstructions);
            }
        }

        /// <summary>
        /// Takes the packet's four fields and passes them unchanged to input handling; no branching
        /// happens here.
        /// </summary>
        private void InputProcessSuccess(CoreInputPacket packet)
        {
            int[] inputIds = packet.InputIds;
            PVector2[] inputCoords = packet.InputCoords;
            CoreInputType inputType = packet.InputType;
            TypeInputResult inputResult = packet.InputResult;

            _handleInputSignal.Dispatch(inputIds, inputCoords, inputType, inputResult);

        }

        /// <summary>
        /// No possible moves means the board must be shuffled. Example: a null or zero-count list
        /// dispatches processShuffle, while a list of three StepMatch entries starts the player
        /// turn with that list.
        /// </summary>
        private void PossibleStepsProcessSuccess(CorePossibleStepsPacket packet)
        {
            List<StepMatch> possibleSteps = packet.PossibleSteps;

            if (possibleSteps == null || possibleSteps.Count == 0)
            {
                _processShuffleSignal.Dispatch();
            }
            else
            {
                _startPlayerTurnSignal.Dispatch(possibleSteps);
            }
        }

        /// <summary>
        /// A shuffle that is not possible goes to the target-state check. A possible shuffle that
        /// moved no elements skips handling and goes to ShuffleHandlingSuccess through its success
        /// signal.
        /// </summary>
        private void ShuffleProcessSuccess(CoreShufflePacket packet)
        {
            List<GElement> shuffleElements = packet.ShuffleElements;
            bool isPossibleShuffle = packet.IsPossibleShuffle;


            if (isPossibleShuffle)
            {
                if (shuffleElements == null || shuffleElements.Count == 0)
                {
                    _shuffleHandlingSuccessSignal.Dispatch();
                }
                else
                {
                    _handleShuffleSignal.Dispatch(shuffleElements);
                }
            }
            else
            {
                _checkGameTargetStateSignal.Dispatch();
            }
        }
        
        /// <summary>
        /// The packet is not read. Every match result goes to the target-state check.
        /// </summary>
        private void MatchesProcessSuccess(CorePackagesPacket packet)
        {
            _checkGameTargetStateSignal.Dispatch();
        }

        /// <summary>
        /// A nonempty boosters result goes back to the target-state check. Only a null or empty
        /// result ends the win sequence: through fireworks when NeedFireworks is true, otherwise by
        /// finishing directly.
        /// </summary>
        private void BoostersProcessSuccess(CorePackagesPacket packet)
        {
            List<IPackage> matchesPackages = packet.Packages;

            if (matchesPackages == null || matchesPackages.Count == 0)
            {
                if (_gameStateModel.NeedFireworks)
                {
                    _processFireworksSignal.Dispatch();
                }
                else
                {
                    _finishGameSignal.Dispatch();
                }
            }
            else
            {
                _checkGameTargetStateSignal.Dispatch();
            }
        }

        /// <summary>
        /// Follows the same rule as boosters, but without the fireworks branch.
        /// </summary>
        private void FireworksProcessSuccess(CorePackagesPacket packet)
        {
            List<IPackage> matchesPackages = packet.Packages;

            if (matchesPackages == null || matchesPackages.Count == 0)
            {
                _finishGameSignal.Dispatch();
            }
            else
            {
                _checkGameTargetStateSignal.Dispatch();
            }
        }

        #endregion
        #region Game state

        /// <summary>
        /// While the game continues, waiting packages are handled first; PackagesHandlingSuccess
        /// then leads to a refill. Only when no packages remain does the search for possible moves
        /// start.
        /// </summary>
        private void GameStillPlaying(List<IPackage> packages)
        {
            if (packages == null || packages.Count == 0)
            {
                _processPossibleStepsSignal.Dispatch();
            }
            else
            {
                _handlePackagesSignal.Dispatch(packages);
            }
        }

        /// <summary>
        /// After a win, any remaining packages are still handled before boosters are processed.
        /// </summary>
        private void GameSuccessCompletion(List<IPackage> packages)
        {
            if (packages == null || packages.Count == 0)
            {
                _processBoostersSignal.Dispatch();
            }
            else
            {
                _handlePackagesSignal.Dispatch(packages);
            }
        }

        /// <summary>
        /// A true finish flag ends the game even when packages are waiting. Example: two packages
        /// with finish false dispatches handlePackages; the same two packages with finish true
        /// dispatches finishGame.
        /// </summary>
        private void GameFailureCompletion(List<IPackage> packages, bool finish)
        {
            if (packages == null || packages.Count == 0 || finish)
            {
                _finishGameSignal.Dispatch();
            }
            else
            {
                _handlePackagesSignal.Dispatch(packages);
            }
        }

        #endregion
        #region Handling

        /// <summary>
        /// A completed fill can create new matches, so matches are processed next.
        /// </summary>
        private void FillHandlingSuccess()
        {
            _processMatchesSignal.Dispatch();
        }

        /// <summary>
        /// Control goes to the game for every input while it is handled. Only a correct swap ends
        /// the player's turn. An incorrect swap leaves the turn open, and any power-up input
        /// deactivates the power-up instead.
        /// </summary>
        private void InputHandlingStarted(CoreInputType inputType, bool isCorrect)
        {
            _changeGameControlSignal.Dispatch(GameControlType.Game);

            if (inputType == CoreInputType.Swap)
            {
                if (isCorrect)
                {
                    _endPlayerTurnSignal.Dispatch();
                }
            }
            else
            {
                _deactivatePowerUpSignal.Dispatch();
            }
        }

        private void InputHandlingSuccess(CoreInputType inputType, bool isCorrect)
        {
            // An incorrect swap gives control back to the player without processing matches.
            // Correct swaps and all power-up inputs go on to match processing.
            if (inputType == CoreInputType.Swap && !isCorrect)
            {
                _changeGameControlSignal.Dispatch(GameControlType.Player);
            }
            else
            {
                _processMatchesSignal.Dispatch();
            }
        }

        /// <summary>
        /// A shuffled board can contain matches, so they are processed before play continues.
        /// </summary>
        private void ShuffleHandlingSuccess()
        {
            _processMatchesSignal.Dispatch();
        }

        /// <summary>
        /// Handled packages lead to a refill, which starts the fill, matches and target-check cycle
        /// again.
        /// </summary>
        private void PackagesHandlingSuccess()
        {
            _processFillSignal.Dispatch();
        }

        #endregion
        #region Tutorial

        /// <summary>
        /// Only needContinueTutorial decides whether the next tutorial step starts; the other
        /// arguments do not affect what is dispatched.
        /// </summary>
        private void TutorialStepChanged(int turnNumber, bool needContinueTutorial, SGTutorial tutorialStep)
        {
            if (needContinueTutorial)
            {
                _startTutorialStepSignal.Dispatch();
            }
        }

        #endregion

        #endregion
    }
}
