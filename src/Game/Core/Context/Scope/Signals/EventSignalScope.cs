/*
 * Holds the signal objects through which the game announces its progress: game lifecycle, target
 * checks, input and selection, moves, scores, turns, power-ups, target progress, tasks and
 * tutorial steps. The signals are public fields that stay null until Initialize constructs them,
 * and Release clears their listeners without discarding the objects. GameContext initializes this
 * scope right after the game signal scope and before models, services and commands. It releases
 * the scope after those and just before the game signal scope, so the signals exist for the whole
 * time those objects are set up and torn down.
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
    /// The signals the game raises for the application: game, turn, target, power-up, task and tutorial events.
    /// </summary>
    public class EventSignalScope
    {
        #region Signals

        /// <summary>
        /// These are public, writable fields rather than properties, so anyone holding the scope
        /// can read or replace a signal. A replaced signal leaves its earlier listeners attached to
        /// the old object.
        /// </summary>
        public Signal GameInitializedSignal;
        public Signal GameReleasedSignal;
        public Signal<ITarget, bool> GameStartedSignal;
        public Signal<ITarget> GameFinishedSignal;
        public Signal<ITarget> GameTargetStateCheckedSignal;
        public Signal<ITarget, LevelState> GameTargetCompletedSignal;
        public Signal<ITarget, LevelState> GameTargetFailedSignal;
        public Signal<CoreInputType> InputApprovingAwaitingSignal;
        public Signal InputSelectionResetSuccessSignal;
        public Signal<int> MatchHintHandlingStartedSignal;
        /// <summary>
        /// PlayerInactivityOccurredSignal, PowerUpActivationSuccessSignal,
        /// PowerUpDeactivationSuccessSignal and TutorialStepChangedSignal are also exposed to game
        /// code through ContextInjectBase. Game objects and outside subscribers therefore share
        /// these four objects.
        /// </summary>
        public Signal<float> PlayerInactivityOccurredSignal;
        public Signal<int, int, MovesChangeType> PlayerMovesCountChangedSignal;
        public Signal<int, bool, List<int>, bool> PlayerScoresCountChangedSignal;
        public Signal<int, bool> PlayerTurnStartedSignal;
        public Signal<int, bool> PlayerTurnEndedSignal;
        public Signal<TypePower, bool, bool> PowerUpActivationSuccessSignal;
        public Signal<TypePower> PowerUpDeactivationSuccessSignal;
        public Signal<GElement, TrSetting> TargetElementsProgressChangedSignal;
        public Signal<GSubstrate, TrSetting> TargetFloorsProgressChangedSignal;
        public Signal<int, TrSetting> TargetScoresProgressChangedSignal;
        public Signal<TaskBase> TaskRunningSignal;
        public Signal<TaskBase> TaskCompletingSignal;
        public Signal<int> TutorialStartedSignal;
        public Signal<int> TutorialEndedSignal;
        /// <summary>
        /// TutorialStepStartedSignal and TutorialStepEndedSignal order their payload as int,
        /// SGTutorial, bool, whereas TutorialStepChangedSignal below uses int, bool, SGTutorial.
        /// Listeners must follow each signal's own order.
        /// </summary>
        public Signal<int, SGTutorial, bool> TutorialStepStartedSignal;
        public Signal<int, SGTutorial, bool> TutorialStepEndedSignal;
        public Signal<int, bool, SGTutorial> TutorialStepChangedSignal;

        #endregion

        #region Methods

        /// <summary>
        /// Creates a fresh signal for every field. The generic arguments here must match the field
        /// declarations, so changing a payload means editing both places, and a new signal also
        /// needs a line in Release. Calling Initialize a second time replaces each signal, and
        /// listeners added earlier stay on the discarded objects.
        /// </summary>
        public void Initialize()
        {
            GameInitializedSignal = new Signal();
            GameReleasedSignal = new Signal();
            GameStartedSignal = new Signal<ITarget, bool>();
            GameFinishedSignal = new Signal<ITarget>();
            GameTargetStateCheckedSignal = new Signal<ITarget>();
            GameTargetCompletedSignal = new Signal<ITarget, LevelState>();
            GameTargetFailedSignal = new Signal<ITarget, LevelState>();
            InputApprovingAwaitingSignal = new Signal<CoreInputType>();
            InputSelectionResetSuccessSignal = new Signal();
            MatchHintHandlingStartedSignal = new Signal<int>();
            PlayerInactivityOccurredSignal = new Signal<float>();
            PlayerMovesCountChangedSignal = new Signal<int, int, MovesChangeType>();
            PlayerScoresCountChangedSignal = new Signal<int, bool, List<int>, bool>();
            PlayerTurnStartedSignal = new Signal<int, bool>();
            PlayerTurnEndedSignal = new Signal<int, bool>();
            PowerUpActivationSuccessSignal = new Signal<TypePower, bool, bool>();
            PowerUpDeactivationSuccessSignal = new Signal<TypePower>();
            TargetElementsProgressChangedSignal = new Signal<GElement, TrSetting>();
            TargetFloorsProgressChangedSignal = new Signal<GSubstrate, TrSetting>();
            TargetScoresProgressChangedSignal = new Signal<int, TrSetting>();
            TaskRunningSignal = new Signal<TaskBase>();
            TaskCompletingSignal = new Signal<TaskBase>();
            TutorialStartedSignal = new Signal<int>();
            TutorialEndedSignal = new Signal<int>();
            TutorialStepStartedSignal = new Signal<int, SGTutorial, bool>();
            TutorialStepEndedSignal = new Signal<int, SGTutorial, bool>();
            TutorialStepChangedSignal = new Signal<int, bool, SGTutorial>();
        }

        /// <summary>
        /// Clears the listeners of every signal but keeps each signal object, so references held
        /// elsewhere, such as those read through ContextInjectBase, stay non-null. Before
        /// Initialize the fields are null, and this throws NullReferenceException. A signal added
        /// above must also be listed here, or it gets no RemoveAllListeners call.
        /// </summary>
        public void Release()
        {
            GameInitializedSignal.RemoveAllListeners();
            GameReleasedSignal.RemoveAllListeners();
            GameStartedSignal.RemoveAllListeners();
            GameFinishedSignal.RemoveAllListeners();
            GameTargetStateCheckedSignal.RemoveAllListeners();
            GameTargetCompletedSignal.RemoveAllListeners();
            GameTargetFailedSignal.RemoveAllListeners();
            InputApprovingAwaitingSignal.RemoveAllListeners();
            InputSelectionResetSuccessSignal.RemoveAllListeners();
            MatchHintHandlingStartedSignal.RemoveAllListeners();
            PlayerInactivityOccurredSignal.RemoveAllListeners();
            PlayerMovesCountChangedSignal.RemoveAllListeners();
            PlayerScoresCountChangedSignal.RemoveAllListeners();
            PlayerTurnStartedSignal.RemoveAllListeners();
            PlayerTurnEndedSignal.RemoveAllListeners();
            PowerUpActivationSuccessSignal.RemoveAllListeners();
            PowerUpDeactivationSuccessSignal.RemoveAllListeners();
            TargetElementsProgressChangedSignal.RemoveAllListeners();
            TargetFloorsProgressChangedSignal.RemoveAllListeners();
            TargetScoresProgressChangedSignal.RemoveAllListeners();
            TaskRunningSignal.RemoveAllListeners();
            TaskCompletingSignal.RemoveAllListeners();
            TutorialStartedSignal.RemoveAllListeners();
            TutorialEndedSignal.RemoveAllListeners();
            TutorialStepStartedSignal.RemoveAllListeners();
            TutorialStepEndedSignal.RemoveAllListeners();
            TutorialStepChangedSignal.RemoveAllListeners();
        }

        #endregion
    }
}
