/*
 * Drives the cat character's animation state from game events and feeds taps on the character back
 * into that state. Initialize subscribes handlers to the game's event signals and to the
 * controller's tap action. Release detaches those same handlers and drops both references, so the
 * two calls are meant to be made in pairs. Tutorial start and end lock and unlock the character's
 * input, while running package tasks and hint turns pick a character state.
 */
using Modules.App.Context.Inject;
using Modules.App.Controller.Characters;
using Modules.Game.Core.Context.Scope.Signals;
using Modules.Game.Core.Controller.Task.Base;
using Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Base;
using Modules.Game.Setup;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.type;
using System.Collections.Generic;

namespace Modules.App.Controller.States.InGame
{
    public class InGameCharacterMediator
    {
        #region Inner members

        private EventSignalScope _gameEventsScope;
        private CatCharacterController _characterController;
        #endregion

        #region Implementation

        public InGameCharacterMediator ()
        {}

        /// <summary>
        /// When the game has no event scope, no signal handlers are attached, but the tap action is
        /// still wired to the character controller.
        /// </summary>
        public void Initialize (AppContextInject appContextInject, CatCharacterController characterController)
        {
            var gameController = appContextInject.GameController;
            _gameEventsScope = gameController.GameEventScope;
            if (_gameEventsScope != null)
            {
                _gameEventsScope.TaskRunningSignal.AddListener(Game_TaskRunning);
                _gameEventsScope.TaskCompletingSignal.AddListener(Game_TaskCompleting);

                _gameEventsScope.GameTargetCompletedSignal.AddListener(Game_GameTargetCompleted);
                _gameEventsScope.GameTargetFailedSignal.AddListener(Game_GameTargetFailed);
                _gameEventsScope.GameFinishedSignal.AddListener(Game_GameFinished);

                _gameEventsScope.MatchHintHandlingStartedSignal.AddListener(Game_MatchHintHandlingStarted);
                _gameEventsScope.PlayerScoresCountChangedSignal.AddListener(Game_PlayerScoresCountChanged);

                _gameEventsScope.TutorialStartedSignal.AddListener(LockCharacterInput);
                _gameEventsScope.TutorialEndedSignal.AddListener(UnLockCharacterInput);
            }

            _characterController = characterController;
            _characterController._actionCharacterTap += Character_Tap;
        }

        /// <summary>
        /// Expects a prior Initialize, because the tap handler is detached from
        /// _characterController without a null check. Each RemoveListener call passes the same
        /// handler that Initialize added.
        /// </summary>
        public void Release ()
        {
            if (_gameEventsScope != null)
            {
                _gameEventsScope.TaskRunningSignal.RemoveListener(Game_TaskRunning);
                _gameEventsScope.TaskCompletingSignal.RemoveListener(Game_TaskCompleting);

                _gameEventsScope.GameTargetCompletedSignal.RemoveListener(Game_GameTargetCompleted);
                _gameEventsScope.GameTargetFailedSignal.RemoveListener(Game_GameTargetFailed);
                _gameEventsScope.GameFinishedSignal.RemoveListener(Game_GameFinished);

                _gameEventsScope.MatchHintHandlingStartedSignal.RemoveListener(Game_MatchHintHandlingStarted);
                _gameEventsScope.PlayerScoresCountChangedSignal.RemoveListener(Game_PlayerScoresCountChanged);

                _gameEventsScope.TutorialStartedSignal.RemoveListener(LockCharacterInput);
                _gameEventsScope.TutorialEndedSignal.RemoveListener(UnLockCharacterInput);
            }

            _characterController._actionCharacterTap -= Character_Tap;

            _gameEventsScope = null;
            _characterController = null;
        }

        /// <summary>
        /// The int carried by the tutorial signal is ignored: start locks input and end unlocks it,
        /// whatever the value.
        /// </summary>
        private void LockCharacterInput(int value)
        {
            _characterController.LockInput(true);
        }

        private void UnLockCharacterInput(int value)
        {
            _characterController.LockInput(false);
        }
        #endregion

        #region Game Events

        /// <summary>
        /// Plain active group, line and pattern packages switch the character to Maracas. The
        /// paired group labels (HH, HB, HS, BB, BS, SS) switch it to HandsUp. Any other label
        /// leaves the state unchanged.
        /// </summary>
        private void Game_TaskRunning (TaskBase task)
        {
            if (task == null) {return;}
            switch (task.Label)
            {
                case LabelType.LABEL_ACTION_PACKAGE_ACTIVE_GROUP:
                case LabelType.LABEL_ACTION_PACKAGE_ACTIVE_LINE:
                case LabelType.LABEL_ACTION_PACKAGE_ACTIVE_PATTERN:
                    _characterController.ChangeState(CatCharacterState.Maracas);
                    break;
                case LabelType.LABEL_ACTION_PACKAGE_ACTIVE_GROUP_HH:
                case LabelType.LABEL_ACTION_PACKAGE_ACTIVE_GROUP_HB:
                case LabelType.LABEL_ACTION_PACKAGE_ACTIVE_GROUP_HS:
                case LabelType.LABEL_ACTION_PACKAGE_ACTIVE_GROUP_BB:
                case LabelType.LABEL_ACTION_PACKAGE_ACTIVE_GROUP_BS:
                case LabelType.LABEL_ACTION_PACKAGE_ACTIVE_GROUP_SS:
                    _characterController.ChangeState(CatCharacterState.HandsUp);
                    break;
            }
        }

        private void Character_Tap ()
        {
            _characterController.ChangeState(CatCharacterState.Tap, true);
        }

        /// <summary>
        /// This handler is empty, as are the target, finish and score handlers below, yet all of
        /// them are still subscribed in Initialize and unsubscribed in Release.
        /// </summary>
        private void Game_TaskCompleting (TaskBase task)
        {}

        private void Game_GameTargetCompleted (ITarget target, LevelState targetState)
        {
        }

        private void Game_GameTargetFailed (ITarget target, LevelState state)
        {
        }

        private void Game_GameFinished (ITarget target)
        {
        }

        /// <summary>
        /// Only odd hint numbers make the character suspicious: 1, 3 and 5 switch it to Suspect,
        /// while 2 and 4 do nothing. A negative odd number such as -1 gives -1 from %, so it does
        /// not match either.
        /// </summary>
        private void Game_MatchHintHandlingStarted (int turnHintNumber)
        {
            if (turnHintNumber % 2 == 1)
            {
                _characterController.ChangeState(CatCharacterState.Suspect);
            }
        }

        private void Game_PlayerScoresCountChanged (int scores, bool starsWasChecked, List<int> starsCheckedIndexes, bool starsSuccess)
        {}
        #endregion
    }
}
