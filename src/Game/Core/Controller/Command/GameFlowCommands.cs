/*
 * Runs the game's lifecycle from request signals. Setup fills the models from the payload and the
 * core, starts the game services, registers four updating services on the heartbeat and creates
 * the views; ReleaseGame takes those services off the heartbeat again. Starting or continuing
 * queues a StartGamePlayTask and keeps a single WatchPlayerActivityTask alive. The progress model
 * holds a copy of the target's moves, which is re-read at turn end and on extra moves and shifted
 * by deltas in between. Scores build up in the model and are compared with the target's star
 * borders.
 */
using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.game.api;
using m3core.v3.game.cmp;
using m3core.v3.type;
using Modules.Game.Core.Context;
using Modules.Game.Core.Context.Scope.Signals;
using Modules.Game.Core.Controller.Task.Base.Types;
using Modules.Game.Core.Controller.Task.Impl.Gameplay.Player.Activity;
using Modules.Game.Core.Controller.Task.Impl.Setup;
using Modules.Game.Core.Data.Objects.VO.Initialize;
using Modules.Game.Core.Data.Types.Enum.Game;
using Modules.Game.Core.Data.Types.Enum.Player;
using Modules.Game.Core.Service.Heartbeat;

namespace Modules.Game.Core.Controller.Command
{
    /// <summary>
    /// The game's course: setting a game up from its settings and the core, starting and
    /// continuing it, the control between game and player, the player's turns, moves, scores and
    /// goal progress, and finishing and releasing the game; each step is reported to the
    /// application through the event signals.
    /// </summary>
    public class GameFlowCommands : CommandBase
    {
        /// <summary>
        /// Kept across starts, so a watcher still running from an earlier start is reused instead
        /// of a second one being started.
        /// </summary>
        private WatchPlayerActivityTask _activityWatcher;
        /// <summary>
        /// The last setup payload, kept so that StartGame can set the same game up again on a
        /// retry.
        /// </summary>
        private InitializeGameVO _payload;
        /// <summary>
        /// Set to false by each setup and to true once gameplay starts or continues. StartGame uses
        /// it to tell a first start from a retry.
        /// </summary>
        private bool _isStarted;

        public GameFlowCommands(GameContext gameContext) : base(gameContext)
        {
        }

        private EventSignalScope Events => _gameContext.EventSignalScope;
        /// <summary>
        /// Read on every access, so it always gives the target the core model holds at that moment,
        /// including after a re-setup.
        /// </summary>
        private ITarget Target => _coreModel.CoreLogic.target;

        /// <summary>
        /// Requests dispatched before this call go unhandled. Release removes the same fourteen
        /// handlers.
        /// </summary>
        public override void Initialize()
        {
            _initializeGameSignal.AddListener(InitializeGame);
            _startGameSignal.AddListener(StartGame);
            _continueGameSignal.AddListener(ContinueGame);
            _releaseGameSignal.AddListener(ReleaseGame);
            _finishGameSignal.AddListener(FinishGame);
            _changeGameControlSignal.AddListener(ChangeGameControl);
            _startPlayerTurnSignal.AddListener(StartPlayerTurn);
            _endPlayerTurnSignal.AddListener(EndPlayerTurn);
            _changePlayerScoresSignal.AddListener(ChangePlayerScores);
            _changePlayerMovesSignal.AddListener(ChangePlayerMoves);
            _addPlayerExtraMovesSignal.AddListener(AddPlayerExtraMoves);
            _updateTargetElementsProgressSignal.AddListener(UpdateTargetElementsProgress);
            _updateTargetFloorsProgressSignal.AddListener(UpdateTargetFloorsProgress);
            _updatePlayerActivitySignal.AddListener(UpdatePlayerActivity);
        }

        public override void Release()
        {
            _initializeGameSignal.RemoveListener(InitializeGame);
            _startGameSignal.RemoveListener(StartGame);
            _continueGameSignal.RemoveListener(ContinueGame);
            _releaseGameSignal.RemoveListener(ReleaseGame);
            _finishGameSignal.RemoveListener(FinishGame);
            _changeGameControlSignal.RemoveListener(ChangeGameControl);
            _startPlayerTurnSignal.RemoveListener(StartPlayerTurn);
            _endPlayerTurnSignal.RemoveListener(EndPlayerTurn);
            _changePlayerScoresSignal.RemoveListener(ChangePlayerScores);
            _changePlayerMovesSignal.RemoveListener(ChangePlayerMoves);
            _addPlayerExtraMovesSignal.RemoveListener(AddPlayerExtraMoves);
            _updateTargetElementsProgressSignal.RemoveListener(UpdateTargetElementsProgress);
            _updateTargetFloorsProgressSignal.RemoveListener(UpdateTargetFloorsProgress);
            _updatePlayerActivitySignal.RemoveListener(UpdatePlayerActivity);
        }

        #region Set up, start, finish, release

        /// <summary>
        /// The models take the settings and the core first (the turns count from 0 again), then the
        /// services start (some read the field's grid), the updating services join the heartbeat,
        /// and the field's tiles and pieces get their views.
        /// </summary>
        private void InitializeGame(InitializeGameVO payload)
        {
            _payload = payload;
            // A retry also runs through here via InitializeGameSignal, and StartGamePlay sets this
            // back to true right afterwards.
            _isStarted = false;
            _gameSettingsModel.Initialize(payload);
            // The core must be initialised before its tiles and tutorial steps are read below.
            _coreModel.Initialize(payload.CoreSettings);
            _poolModel.Initialize(payload.PoolSettings);
            _assetLibraryModel.Initialize(payload.AssetLibrarySettings);
            _inputModel.Initialize(payload.InputSettings);
            _playerActivityModel.Initialize();

            // The array's first and second dimension sizes become the field model's size; a 9 by 8
            // array, for example, gives Initialize(9, 8, ...).
            GTile[,] tiles = _coreModel.CoreLoop.getTiles();
            _fieldModel.Initialize(tiles.GetLength(0), tiles.GetLength(1), payload.FieldSettings);
            _gameCacheModel.Initialize(tiles);
            List<SGTutorial> tutorialSteps = _coreModel.CoreLogic.tutorialSteps;
            // Tutorial mode is on only when the core lists at least one step. A null list counts
            // as none.
            _tutorialModel.Initialize(tutorialSteps != null && tutorialSteps.Count > 0);

            _gameContext.ServiceScope.InitializeGameServices();
            // These four services are the same ones ReleaseGame unregisters, so a service added
            // here needs a matching Unregister there.
            HeartbeatService heartbeat = _gameContext.ServiceScope.HeartbeatService;
            heartbeat.Register(_actorManagerService);
            heartbeat.Register(_animationManagerService);
            heartbeat.Register(_coreManagerService);
            heartbeat.Register(_taskManagerService);

            // foreach over a 2D array visits every cell. Null cells and empty tiles get no view.
            foreach (GTile tile in tiles)
            {
                if (tile != null && !tile.isEmpty)
                {
                    _tileViewProviderService.CreateView(tile, false);
                }
            }
            foreach (IBox box in _coreModel.CoreLogic.field.boxes)
            {
                if (box.element != null)
                {
                    _elementViewProviderService.CreateView(GElement.convertToGObject(box.element));
                }
            }

            // The shown moves start as a copy of the target's limitation value.
            _gameProgressModel.PlayerMovesCount = Target.limitation.currentValue;
            _gameProgressModel.PlayerScoresCount = 0;
            // Set directly instead of through the request signal, so no GameControlChangedSignal
            // is sent during setup.
            _gameStateModel.Control = GameControlType.None;

            Events.GameInitializedSignal.Dispatch();
        }

        /// <summary>
        /// A game started before (a retry) is released and set up again from its level's first board.
        /// </summary>
        private void StartGame(float delay)
        {
            // On a retry the order matters: release first, then the core configurator's reload,
            // then a new setup that reaches every InitializeGameSignal listener, all before the
            // new gameplay task is queued.
            if (_isStarted)
            {
                _releaseGameSignal.Dispatch();
                _payload.CoreSettings.CoreConfigurator.reload();
                _initializeGameSignal.Dispatch(_payload);
            }
            StartGamePlay(delay, false);
        }

        private void ContinueGame(float delay)
        {
            StartGamePlay(delay, true);
        }

        private void StartGamePlay(float delay, bool isContinue)
        {
            _gameStateModel.IsContinue = isContinue;
            _isStarted = true;

            // Gameplay runs as a task that starts after the given delay. Setup tells the task
            // whether this is a continue.
            var task = new StartGamePlayTask(_gameContext);
            task.Setup(isContinue);
            task.SetDelay(delay);
            _taskManagerService.Start(task);

            if (_activityWatcher == null || _activityWatcher.State == TaskState.Stopped || _activityWatcher.State == TaskState.Completed)
            {
                _activityWatcher = new WatchPlayerActivityTask(_gameContext);
                _taskManagerService.Start(_activityWatcher);
            }

            Events.GameStartedSignal.Dispatch(Target, isContinue);
        }

        private void FinishGame()
        {
            // Going through the request signal means the state model and GameControlChangedSignal
            // both show None before GameFinishedSignal is sent.
            _changeGameControlSignal.Dispatch(GameControlType.None);
            Events.GameFinishedSignal.Dispatch(Target);
        }

        private void ReleaseGame()
        {
            _taskManagerService.StopAll();
            _animationManagerService.StopAll();
            _actorManagerService.RemoveAll(true);

            HeartbeatService heartbeat = _gameContext.ServiceScope.HeartbeatService;
            heartbeat.Unregister(_actorManagerService);
            heartbeat.Unregister(_animationManagerService);
            heartbeat.Unregister(_coreManagerService);
            heartbeat.Unregister(_taskManagerService);
            // Runs after unregistering, the reverse of setup, where the services start before they
            // are registered.
            _gameContext.ServiceScope.ReleaseGameServices();

            Events.GameReleasedSignal.Dispatch();
        }

        #endregion

        #region Control and turns

        private void ChangeGameControl(GameControlType control)
        {
            _gameStateModel.Control = control;
            _gameControlChangedSignal.Dispatch(control);
        }

        private void StartPlayerTurn(List<StepMatch> possibleSteps)
        {
            _handlingModel.HandlingPossibleMatches = possibleSteps;
            // Setup resets the count, so the first turn after setup is reported as 1.
            _playerActivityModel.TurnNumber += 1;
            _changeGameControlSignal.Dispatch(GameControlType.Player);

            Events.PlayerTurnStartedSignal.Dispatch(_playerActivityModel.TurnNumber, _tutorialModel.IsTutorialMode);
        }

        private void EndPlayerTurn()
        {
            // Re-syncs from the target. The delta is the target's value minus the copy: a copy of
            // 20 and a target of 19 give -1. The change type is the enum's default.
            int moves = Target.limitation.currentValue;
            int delta = moves - _gameProgressModel.PlayerMovesCount;
            _gameProgressModel.PlayerMovesCount = moves;

            Events.PlayerTurnEndedSignal.Dispatch(_playerActivityModel.TurnNumber, _tutorialModel.IsTutorialMode);
            Events.PlayerMovesCountChangedSignal.Dispatch(moves, delta, default(MovesChangeType));
        }

        private void UpdatePlayerActivity()
        {
            _playerActivityModel.LastActivityTime = HeartbeatService.Time;
            _playerActivityModel.IsInactivityOccurred = false;
            _hintModel.MatchHintsCount = 0;
            _hintModel.TutorialHintsCount = 0;
        }

        #endregion

        #region Moves, scores and goals

        private void ChangePlayerMoves(int delta, MovesChangeType changeType)
        {
            // Only the copy changes, since the target's limitation is not touched, so the next
            // EndPlayerTurn overwrites this value with the target's.
            int moves = _gameProgressModel.PlayerMovesCount + delta;
            _gameProgressModel.PlayerMovesCount = moves;

            Events.PlayerMovesCountChangedSignal.Dispatch(moves, delta, changeType);
        }

        private void AddPlayerExtraMoves()
        {
            // The delta is measured around addExtraValue: 0 before and 5 after give 5 moves and a
            // delta of 5.
            int before = Target.limitation.currentValue;
            Target.addExtraValue();
            int moves = Target.limitation.currentValue;
            _gameProgressModel.PlayerMovesCount = moves;

            Events.PlayerMovesCountChangedSignal.Dispatch(moves, moves - before, default(MovesChangeType));
        }

        /// <summary>
        /// Adds the scores shown and reports which stars the new total has reached.
        /// </summary>
        private void ChangePlayerScores(int scores)
        {
            int total = _gameProgressModel.PlayerScoresCount + scores;
            _gameProgressModel.PlayerScoresCount = total;

            List<StarBorder> stars = Target.stars;
            var reached = new List<int>();
            // Each border is checked on its own and its index is recorded. A total of 1500 with
            // borders 1000, 1500 and 3000 gives [0, 1]. A null star list gives none.
            for (int i = 0; stars != null && i < stars.Count; i++)
            {
                if (total >= stars[i].numberPoints)
                {
                    reached.Add(i);
                }
            }
            // With an empty star list, both counts are 0, so allReached is true.
            bool allReached = stars != null && reached.Count == stars.Count;

            Events.PlayerScoresCountChangedSignal.Dispatch(total, reached.Count > 0, reached, allReached);

            // Score progress is reported only when the target has a SCORE goal.
            TrSetting scoreGoal = Target.findSetting(TypeTrSetting.SCORE);
            if (scoreGoal != null)
            {
                Events.TargetScoresProgressChangedSignal.Dispatch(total, scoreGoal);
            }
        }

        private void UpdateTargetElementsProgress(ActionUnit unit)
        {
            // lastState takes priority over element when set. When neither is set, nothing is
            // reported.
            GElement element = unit.lastState ?? unit.element;
            if (element == null)
            {
                return;
            }
            // The goal is looked up by color together with the current property's type when there
            // is one, and otherwise with the element's own type.
            TypeElement type = element.currentProperty != null ? element.currentProperty.type : element.type;
            TrSetting goal = Target.findSettingByArgs(element.color, type);
            if (goal != null)
            {
                Events.TargetElementsProgressChangedSignal.Dispatch(element, goal);
            }
        }

        private void UpdateTargetFloorsProgress(ActionUnitSub unit)
        {
            // Reported only when the target has a FLOOR goal and the unit carries a substrate.
            TrSetting goal = Target.findSetting(TypeTrSetting.FLOOR);
            if (goal != null && unit.substrate != null)
            {
                Events.TargetFloorsProgressChangedSignal.Dispatch(unit.substrate, goal);
            }
        }

        #endregion
    }
}
