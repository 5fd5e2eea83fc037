/*
 * Holds the game module's request and result signals as public fields and controls their lifetime:
 * Initialize gives each field a new instance and Release calls RemoveAllListeners on each. Every
 * field is null until Initialize runs, so handlers can only be added, and signals only dispatched,
 * after it. Command classes listen to the request signals and answer with others. For example,
 * CoreProcessCommands answers CheckGameTargetStateSignal with exactly one of
 * GameSuccessCompletionSignal, GameFailureCompletionSignal or GameStillPlayingSignal. Adding a
 * signal takes three edits: the field, its creation in Initialize and its cleanup in Release.
 */
using System.Collections.Generic;
using Common.Tools.Signal.Impl;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.game.api;
using m3core.v3.game.cmp;
using m3core.v3.type;
using Modules.Game.Core.Controller.Task.Base;
using Modules.Game.Core.Controller.Visual.Base;
using Modules.Game.Core.Data.Objects.Core.Packet.Impl;
using Modules.Game.Core.Data.Objects.VO.Initialize;
using Modules.Game.Core.Data.Types.Enum.Game;
using Modules.Game.Core.Data.Types.Enum.Input;
using Modules.Game.Core.Data.Types.Enum.Player;

namespace Modules.Game.Core.Context.Scope.Signals
{
    /// <summary>
    /// The game module's own signals: requests to the core and the handlers, and their results.
    /// </summary>
    public class GameSignalScope
    {
        #region Signals

        public Signal<TypePower> ActivatePowerUpSignal;
        /// <summary>
        /// Has no payload, because GameFlowCommands takes the new moves from the target's
        /// addExtraValue and not from the caller.
        /// </summary>
        public Signal AddPlayerExtraMovesSignal;
        public Signal<AnimationBase> AnimationStartingSignal;
        public Signal<AnimationBase> AnimationStoppingSignal;
        public Signal<bool> ApproveInputSelectionSignal;
        public Signal<CorePackagesPacket> BoostersProcessSuccessSignal;
        /// <summary>
        /// This is the request. GameFlowCommands stores the value in the state model and then
        /// dispatches GameControlChangedSignal with the same value, so listeners of that signal
        /// already read the new control.
        /// </summary>
        public Signal<GameControlType> ChangeGameControlSignal;
        /// <summary>
        /// Carries a delta and a change type. The delta is added to the shown moves count and only
        /// that copy changes: 12 shown moves and a delta of -1 are reported as 11.
        /// </summary>
        public Signal<int, MovesChangeType> ChangePlayerMovesSignal;
        /// <summary>
        /// Carries an amount to add, not a new total. With 300 already shown and 50 dispatched,
        /// GameFlowCommands reports 350 and checks the star borders against 350.
        /// </summary>
        public Signal<int> ChangePlayerScoresSignal;
        public Signal ChangeTutorialStepSignal;
        /// <summary>
        /// Has no payload. CoreProcessCommands checks the core's target and passes on the packages
        /// from the last matches, boosters or fireworks step, or an empty list when none are
        /// pending.
        /// </summary>
        public Signal CheckGameTargetStateSignal;
        public Signal<float> ContinueGameSignal;
        public Signal DeactivatePowerUpSignal;
        public Signal EndPlayerTurnSignal;
        public Signal FillHandlingSuccessSignal;
        public Signal<CoreFillPacket> FillProcessSuccessSignal;
        public Signal FinishGameSignal;
        public Signal<CorePackagesPacket> FireworksProcessSuccessSignal;
        public Signal<GameControlType> GameControlChangedSignal;
        /// <summary>
        /// The bool is true for NO_MORE_MOVES and false for FAIL.
        /// </summary>
        public Signal<List<IPackage>, bool> GameFailureCompletionSignal;
        public Signal<List<IPackage>> GameStillPlayingSignal;
        public Signal<List<IPackage>> GameSuccessCompletionSignal;
        public Signal<List<TrafficInstruction>> HandleFillSignal;
        /// <summary>
        /// Carries the same ids, coordinates and input type as ProcessInputSignal plus the core's
        /// TypeInputResult, which are the values a CoreInputPacket holds.
        /// </summary>
        public Signal<int[], PVector2[], CoreInputType, TypeInputResult> HandleInputSignal;
        public Signal<List<StepMatch>> HandleMatchHintSignal;
        public Signal<List<IPackage>> HandlePackagesSignal;
        public Signal<List<GElement>> HandleShuffleSignal;
        public Signal<SGTutorial> HandleTutorialHintSignal;
        public Signal HighlightPowerUpAffectSignal;
        /// <summary>
        /// Several commands listen to this signal. CoreProcessCommands clears its pending packages
        /// and completion state, and GameFlowCommands sets the models up. StartGame dispatches it
        /// again on a retry.
        /// </summary>
        public Signal<InitializeGameVO> InitializeGameSignal;
        public Signal<CoreInputType, bool> InputHandlingStartedSignal;
        public Signal<CoreInputType, bool> InputHandlingSuccessSignal;
        public Signal<CoreInputPacket> InputProcessSuccessSignal;
        public Signal<int[], PVector2[], CoreInputType, bool> InputSelectionApprovingSuccessSignal;
        public Signal<CoreInputType, bool> InputSelectionValidationSuccessSignal;
        public Signal<CorePackagesPacket> MatchesProcessSuccessSignal;
        public Signal<IPackage> PackageHandlingStartedSignal;
        public Signal<IPackage> PackageHandlingSuccessSignal;
        public Signal PackagesHandlingSuccessSignal;
        public Signal<CorePossibleStepsPacket> PossibleStepsProcessSuccessSignal;
        /// <summary>
        /// The Process signals have no result parameter. CoreProcessCommands runs one core loop
        /// step for each and queues the result packet on the core process model rather than
        /// dispatching a result signal itself.
        /// </summary>
        public Signal ProcessBoostersSignal;
        public Signal ProcessFillSignal;
        public Signal ProcessFireworksSignal;
        /// <summary>
        /// For a Swap input the core gets TypePower.NONE; for any other input type it gets the
        /// active power-up from the power-up model.
        /// </summary>
        public Signal<int[], PVector2[], CoreInputType> ProcessInputSignal;
        public Signal ProcessMatchesSignal;
        public Signal ProcessPossibleStepsSignal;
        public Signal ProcessShuffleSignal;
        /// <summary>
        /// Stops tasks, animations and actors and takes the updating services off the heartbeat.
        /// StartGame dispatches it before setting a started game up again.
        /// </summary>
        public Signal ReleaseGameSignal;
        public Signal ResetInputSelectionSignal;
        public Signal ShuffleHandlingSuccessSignal;
        public Signal<CoreShufflePacket> ShuffleProcessSuccessSignal;
        /// <summary>
        /// The float is the delay given to StartGamePlayTask.SetDelay, and ContinueGameSignal's
        /// float is used the same way.
        /// </summary>
        public Signal<float> StartGameSignal;
        /// <summary>
        /// The list is stored as the handling model's possible matches, and the turn number is
        /// raised before control passes to the player.
        /// </summary>
        public Signal<List<StepMatch>> StartPlayerTurnSignal;
        public Signal<int> StartTutorialSignal;
        public Signal StartTutorialStepSignal;
        /// <summary>
        /// Records the current heartbeat time, clears the inactivity flag and resets both hint
        /// counters to 0.
        /// </summary>
        public Signal UpdatePlayerActivitySignal;
        /// <summary>
        /// Nothing is reported when the target has no goal matching the element's color and type.
        /// </summary>
        public Signal<ActionUnit> UpdateTargetElementsProgressSignal;
        public Signal<ActionUnitSub> UpdateTargetFloorsProgressSignal;

        #endregion

        #region Methods

        /// <summary>
        /// Replaces any earlier instances. Listeners added to a replaced instance stay with that
        /// object and can no longer be reached through the fields, so handlers must be added after
        /// this call.
        /// </summary>
        public void Initialize()
        {
            // A signal missing here stays null, and the first AddListener or Dispatch on it fails.
            ActivatePowerUpSignal = new Signal<TypePower>();
            AddPlayerExtraMovesSignal = new Signal();
            AnimationStartingSignal = new Signal<AnimationBase>();
            AnimationStoppingSignal = new Signal<AnimationBase>();
            ApproveInputSelectionSignal = new Signal<bool>();
            BoostersProcessSuccessSignal = new Signal<CorePackagesPacket>();
            ChangeGameControlSignal = new Signal<GameControlType>();
            ChangePlayerMovesSignal = new Signal<int, MovesChangeType>();
            ChangePlayerScoresSignal = new Signal<int>();
            ChangeTutorialStepSignal = new Signal();
            CheckGameTargetStateSignal = new Signal();
            ContinueGameSignal = new Signal<float>();
            DeactivatePowerUpSignal = new Signal();
            EndPlayerTurnSignal = new Signal();
            FillHandlingSuccessSignal = new Signal();
            FillProcessSuccessSignal = new Signal<CoreFillPacket>();
            FinishGameSignal = new Signal();
            FireworksProcessSuccessSignal = new Signal<CorePackagesPacket>();
            GameControlChangedSignal = new Signal<GameControlType>();
            GameFailureCompletionSignal = new Signal<List<IPackage>, bool>();
            GameStillPlayingSignal = new Signal<List<IPackage>>();
            GameSuccessCompletionSignal = new Signal<List<IPackage>>();
            HandleFillSignal = new Signal<List<TrafficInstruction>>();
            HandleInputSignal = new Signal<int[], PVector2[], CoreInputType, TypeInputResult>();
            HandleMatchHintSignal = new Signal<List<StepMatch>>();
            HandlePackagesSignal = new Signal<List<IPackage>>();
            HandleShuffleSignal = new Signal<List<GElement>>();
            HandleTutorialHintSignal = new Signal<SGTutorial>();
            HighlightPowerUpAffectSignal = new Signal();
            InitializeGameSignal = new Signal<InitializeGameVO>();
            InputHandlingStartedSignal = new Signal<CoreInputType, bool>();
            InputHandlingSuccessSignal = new Signal<CoreInputType, bool>();
            InputProcessSuccessSignal = new Signal<CoreInputPacket>();
            InputSelectionApprovingSuccessSignal = new Signal<int[], PVector2[], CoreInputType, bool>();
            InputSelectionValidationSuccessSignal = new Signal<CoreInputType, bool>();
            MatchesProcessSuccessSignal = new Signal<CorePackagesPacket>();
            PackageHandlingStartedSignal = new Signal<IPackage>();
            PackageHandlingSuccessSignal = new Signal<IPackage>();
            PackagesHandlingSuccessSignal = new Signal();
            PossibleStepsProcessSuccessSignal = new Signal<CorePossibleStepsPacket>();
            ProcessBoostersSignal = new Signal();
            ProcessFillSignal = new Signal();
            ProcessFireworksSignal = new Signal();
            ProcessInputSignal = new Signal<int[], PVector2[], CoreInputType>();
            ProcessMatchesSignal = new Signal();
            ProcessPossibleStepsSignal = new Signal();
            ProcessShuffleSignal = new Signal();
            ReleaseGameSignal = new Signal();
            ResetInputSelectionSignal = new Signal();
            ShuffleHandlingSuccessSignal = new Signal();
            ShuffleProcessSuccessSignal = new Signal<CoreShufflePacket>();
            StartGameSignal = new Signal<float>();
            StartPlayerTurnSignal = new Signal<List<StepMatch>>();
            StartTutorialSignal = new Signal<int>();
            StartTutorialStepSignal = new Signal();
            UpdatePlayerActivitySignal = new Signal();
            UpdateTargetElementsProgressSignal = new Signal<ActionUnit>();
            UpdateTargetFloorsProgressSignal = new Signal<ActionUnitSub>();
        }

        /// <summary>
        /// Clears listeners but keeps the instances in the fields. Initialize must have run first,
        /// since every field is null before then.
        /// </summary>
        public void Release()
        {
            ActivatePowerUpSignal.RemoveAllListeners();
            AddPlayerExtraMovesSignal.RemoveAllListeners();
            AnimationStartingSignal.RemoveAllListeners();
            AnimationStoppingSignal.RemoveAllListeners();
            ApproveInputSelectionSignal.RemoveAllListeners();
            BoostersProcessSuccessSignal.RemoveAllListeners();
            ChangeGameControlSignal.RemoveAllListeners();
            ChangePlayerMovesSignal.RemoveAllListeners();
            ChangePlayerScoresSignal.RemoveAllListeners();
            ChangeTutorialStepSignal.RemoveAllListeners();
            CheckGameTargetStateSignal.RemoveAllListeners();
            ContinueGameSignal.RemoveAllListeners();
            DeactivatePowerUpSignal.RemoveAllListeners();
            EndPlayerTurnSignal.RemoveAllListeners();
            FillHandlingSuccessSignal.RemoveAllListeners();
            FillProcessSuccessSignal.RemoveAllListeners();
            FinishGameSignal.RemoveAllListeners();
            FireworksProcessSuccessSignal.RemoveAllListeners();
            GameControlChangedSignal.RemoveAllListeners();
            GameFailureCompletionSignal.RemoveAllListeners();
            GameStillPlayingSignal.RemoveAllListeners();
            GameSuccessCompletionSignal.RemoveAllListeners();
            HandleFillSignal.RemoveAllListeners();
            HandleInputSignal.RemoveAllListeners();
            HandleMatchHintSignal.RemoveAllListeners();
            HandlePackagesSignal.RemoveAllListeners();
            HandleShuffleSignal.RemoveAllListeners();
            HandleTutorialHintSignal.RemoveAllListeners();
            HighlightPowerUpAffectSignal.RemoveAllListeners();
            InitializeGameSignal.RemoveAllListeners();
            InputHandlingStartedSignal.RemoveAllListeners();
            InputHandlingSuccessSignal.RemoveAllListeners();
            InputProcessSuccessSignal.RemoveAllListeners();
            InputSelectionApprovingSuccessSignal.RemoveAllListeners();
            InputSelectionValidationSuccessSignal.RemoveAllListeners();
            MatchesProcessSuccessSignal.RemoveAllListeners();
            PackageHandlingStartedSignal.RemoveAllListeners();
            PackageHandlingSuccessSignal.RemoveAllListeners();
            PackagesHandlingSuccessSignal.RemoveAllListeners();
            PossibleStepsProcessSuccessSignal.RemoveAllListeners();
            ProcessBoostersSignal.RemoveAllListeners();
            ProcessFillSignal.RemoveAllListeners();
            ProcessFireworksSignal.RemoveAllListeners();
            ProcessInputSignal.RemoveAllListeners();
            ProcessMatchesSignal.RemoveAllListeners();
            ProcessPossibleStepsSignal.RemoveAllListeners();
            ProcessShuffleSignal.RemoveAllListeners();
            ReleaseGameSignal.RemoveAllListeners();
            ResetInputSelectionSignal.RemoveAllListeners();
            ShuffleHandlingSuccessSignal.RemoveAllListeners();
            ShuffleProcessSuccessSignal.RemoveAllListeners();
            StartGameSignal.RemoveAllListeners();
            StartPlayerTurnSignal.RemoveAllListeners();
            StartTutorialSignal.RemoveAllListeners();
            StartTutorialStepSignal.RemoveAllListeners();
            UpdatePlayerActivitySignal.RemoveAllListeners();
            UpdateTargetElementsProgressSignal.RemoveAllListeners();
            UpdateTargetFloorsProgressSignal.RemoveAllListeners();
        }

        #endregion
    }
}
