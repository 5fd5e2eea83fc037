/*
 * Drives the move from another state into gameplay. On activation it records a load start time,
 * shows the loading window and waits one frame. It then either unloads the lobby first or goes
 * straight to building the game core from the current level's config. The configured core goes to
 * the game controller. The state listens for the controller's game-initialized signal, then
 * records the finish time, stops listening and asks the state manager to activate InGame after a
 * short delay.
 */
using System;
using System.Collections;
using m3core.v3.api;
using m3core.v3.game;
using m3core.v3.impl;
using Modules.App.Controller.States.Base;
using Modules.App.Services.State.Types;
using Modules.Game.Core.Context.Scope.Signals;
using UnityEngine;

namespace Modules.App.Controller.States
{
    public class LoadingInGameState : StateBase
    {
        #region Fields

        /// <summary>
        /// Seconds the state manager is asked to wait before activating InGame once the game
        /// reports it is initialized.
        /// </summary>
        private const float ActivationInGameStateDelay = 0.5f;

        /// <summary>
        /// Held only between InitializeGame and Game_GameInitialized; null outside that window,
        /// which is why Clear checks it before removing the listener.
        /// </summary>
        private EventSignalScope _gameEventsScope;

        #endregion

        #region Public properties

        public override StateType StateType => StateType.LoadingInGame;

        #endregion

        #region Public members

        #endregion

        #region State implementation

        protected override void Clear()
        {
            if (_gameEventsScope != null)
            {
                _gameEventsScope.GameInitializedSignal.RemoveListener(Game_GameInitialized);
            }
            _gameEventsScope = null;
        }

        protected override void Activation(StateType fromState)
        {
            // Runs as a coroutine so the loading window can be shown and rendered for a frame
            // before heavy loading begins.
            StartCoroutine(ActivationWithDelay(fromState));
        }

        #endregion

        private IEnumerator ActivationWithDelay(StateType fromState)
        {
            var inGameModel = _appInject.InGameModel;
            
            inGameModel.LoadLevelStartedTime = Time.realtimeSinceStartup;
            
            _appInject.UIService.Show(_appInject.UIService.LoadingWindow);
            
            // One frame passes here so the loading window appears before unloading or level setup
            // starts.
            yield return null;

            // From Lobby, the lobby is released and unloaded first and LoadInGameState is passed
            // as the unload callback; from any other state the game is set up at once.
            if (fromState == StateType.Lobby)
            {
                UnloadLobbyState(LoadInGameState);
            }
            else
            {
                LoadInGameState();
            }
        }

        #region Private members

        private void UnloadLobbyState(Action unloadedCallback)
        {
            var lobbyController = _appInject.LobbyController;

            if (lobbyController == null)
            {
                return;
            }

            lobbyController.Release();
            // The injected reference is cleared right after Release and before the unload
            // coroutine starts.
            _appInject.LobbyController = null;
            
            StartCoroutine(_appInject.AppService.UnloadLobby(unloadedCallback));
        }
        
        private void LoadInGameState()
        {
            InitializeGame();
        }
        
        private void InitializeGame()
        {
            var levelNumber = _appInject.InGameModel.LevelNumber;
            var levelConfig = _appInject.ClientService.GetLevel(levelNumber, 0);
            
            var configurator = new CoreConfigurator();
            configurator.loadPointerToConfig("GameData/configPath");
            configurator.loadLevelConfig(levelConfig, _appInject.TutorialModel.IsNeedTutorial);
            
            // The target is read only after loadLevelConfig has run; it is stored in InGameModel
            // for later screens.
            var levelTarget = configurator.core.target;
            
            _appInject.InGameModel.LevelTarget = levelTarget;
            
            _appInject.GameController.Setup(configurator);
            
            _gameEventsScope = _appInject.GameController.GameEventScope;
            // The listener is attached before InitializeGame, so a signal raised during
            // initialization is still caught.
            _gameEventsScope.GameInitializedSignal.AddListener(Game_GameInitialized);
            
            _appInject.GameController.InitializeGame();
        }

        private void Game_GameInitialized()
        {
            var time = Time.realtimeSinceStartup;
            
            _appInject.InGameModel.LoadLevelFinishedTime = time;
            
            // Unsubscribing here means one initialization leads to one InGame activation, and
            // Clear then finds null and has nothing to remove.
            _gameEventsScope.GameInitializedSignal.RemoveListener(Game_GameInitialized);
            _gameEventsScope = null;
            
            StartCoroutine(_appInject.StateManager.ActivateWithDelay(StateType.InGame, ActivationInGameStateDelay));
        }

        #endregion
    }
}
