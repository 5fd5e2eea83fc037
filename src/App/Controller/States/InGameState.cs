/*
 * Runs the play phase of a level. Setup wires the in-game window, result popups, strips and
 * game-core signals to handlers, and Clear detaches them; activation starts the game and fits the
 * game-field camera to the window. Game events arrive in order: GameStarted takes a life and
 * captures the target, GameTargetCompleted or GameTargetFailed store a LevelState in _targetState,
 * and GameFinished acts on that state to record the result and open the level target popup.
 * Buttons on that popup check the connection, then restart the game or switch state, with
 * _levelTargetButtonPressed blocking repeated taps. Power-up input waits in the core until it is
 * approved here after a tutorial or server check, and the cat character is animated to match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common.Managers.Display.Types;
using Common.Utils;
using DG.Tweening;
using Modules.App.Controller.Characters;
using Modules.App.Controller.States.Base;
using Modules.App.Controller.States.InGame;
using Modules.App.Data.Environments;
using Modules.App.Data.Journeys;
using Modules.App.Data.Levels;
using Modules.App.Data.Powerups;
using Modules.App.Data.Tutorial;
using Modules.App.Data.Users;
using Modules.App.Helpers;
using Modules.App.Services.Audio.Const;
using Modules.App.Services.Client;
using Modules.App.Services.Network;
using Modules.App.Services.Resource.Prefabs.Const;
using Modules.App.Services.State.Types;
using Modules.App.Services.UI;
using Modules.App.Services.Lanmeza.Type;
using Modules.App.View.UI.Base;
using Modules.App.View.UI.Panels.PopupsPanels.Tutorial;
using Modules.App.View.UI.Popups;
using Modules.App.View.UI.Strips;
using Modules.App.View.UI.Windows;
using Modules.Game.Core.Data.Types.Enum.Input;
using UnityEngine;
using m3core.v3.api;
using m3core.v3.type;

namespace Modules.App.Controller.States
{
    public class InGameState : StateBase
    {
        #region Constants

        /// <summary>
        /// Seconds before the no-moves message strip and the goal reinforcement strip are closed
        /// automatically.
        /// </summary>
        private const float DelayForStripsClose = 1.5f;
        /// <summary>
        /// Seconds between a result (record check or tutorial fail) and the level target popup
        /// opening.
        /// </summary>
        private const float DelayForAfterLevelShow = 1;
        /// <summary>
        /// Seconds before the new record popup opens once beaten friends were found.
        /// </summary>
        private const float DelayForNewRecordShow = 1;

        #endregion


        #region Fields

        /// <summary>
        /// One-shot action run by App_ConnectionStateChanged on the next reconnection. It is set
        /// only when the level target popup's close or next button fails its connection check while
        /// the tutorial arrow is visible, so the arrow can be placed again once the network
        /// returns.
        /// </summary>
        private Action               _failCallback;

        [SerializeField]
        private Camera _gameFieldCamera;

        [SerializeField]
        private Camera _characterCamera;

        [SerializeField]
        private CatCharacterController _characterController;

        [SerializeField]
        private EmoTextController      _emoTextController;

        private BoosterVFXControl _fireworksVFX;

        private Game.Core.Context.Scope.Signals.EventSignalScope         _gameEventsScope;
        private InGameWindow            _inGameWindow;
        private LevelTargetPopup        _levelTargetPopup;
        private OutOfMovesPopup         _outOfMovesPopup;
        private NewRecordPopup          _newRecordPopup;
        private BeatedFriendsPopup      _beatedFriendsPopup;
        private QuitLevelPopup          _quitLevelPopup;
        private InGameMessageStrip      _inGameMessageStrip;
        private GoalReinforcementStrip  _goalReinforcementStrip;
        private LanmezaConnectPopup       _lanmezaConnectPopup;

        private InGameCharacterMediator _inGameCharacterMediator;
        private InGameSoundMediator     _inGameSoundMediator;
        private InGameEmotionalMediator _inGameEmotionalMediator;

        /// <summary>
        /// True when the finished level had not been completed before this win. Reset on every
        /// GameStarted and read by the popup close and next handlers to decide whether the player
        /// moves to the next journey node.
        /// </summary>
        private bool          _canMoveToNext;
        private Player        _currentPlayer;
        /// <summary>
        /// LevelState reported by the last target completed or failed event. GameFinished consumes
        /// it and resets it to NO_STATE.
        /// </summary>
        private LevelState    _targetState;
        /// <summary>
        /// Target of the current run, captured on a fresh GameStarted (not on a continue).
        /// ShowLevelTargetPopup reads its complete flag, and the quit logic reads its limitation.
        /// </summary>
        private ITarget       _target;
        /// <summary>
        /// Guard against handling a second level target popup button press while a connection check
        /// or state change is still pending. It is cleared on each failure branch and whenever the
        /// popup is shown again.
        /// </summary>
        private bool          _levelTargetButtonPressed;
        #endregion
        #region StateBase

        public override StateType StateType
        {
            get { return StateType.InGame; }
        }

        /// <summary>
        /// Resolves the shared UI pieces and subscribes every handler this state uses. Each
        /// subscription here has a matching removal in Clear, so a handler added here without a
        /// removal there would stay attached after the state is cleared. The three mediators are
        /// created fresh and own their own subscriptions until Release.
        /// </summary>
        protected override void Setup()
        {
            _currentPlayer =_appInject.PlayerModel.CurrentPlayer;
            _appInject.ScreenManager.ScreenOrientationChanged += ScreenManager_ScreenOrientationChanged;
            _inGameWindow                                     =  _appInject.UIService.InGameWindow;
            _inGameWindow.SetGameCamera(_gameFieldCamera);
            _inGameWindow.SettingsPanel.CloseButtonClicked    += InGameWindow_SettingsCloseClicked;

            _quitLevelPopup                                    = _appInject.UIService.QuitLevelPopup;
            _quitLevelPopup.QuitLevelButtonClicked += QuitLevelPopup_QuitLevelClicked;

            _levelTargetPopup                                 =  _appInject.UIService.LevelTargetPopup;
            _levelTargetPopup.CloseButtonClicked              += LevelTargetPopup_ClosePopup;
            _levelTargetPopup.NextButtonClicked               += LevelTargetPopup_NextLevel;
            _levelTargetPopup.RetryButtonClicked              += LevelTargetPopup_RetryClicked;
            
            _appInject.ConnectToLanmezaSignal.AddListener(App_ConnectToLanmeza);
            _appInject.LanmezaConnectSuccessSignal.AddListener(App_LanmezaConnectSuccess);
            _appInject.BackButtonPressedSignal.AddListener(App_OnBackButtonPressed);
            _appInject.ConnectionStateChangedSignal.AddListener(App_ConnectionStateChanged);

            _outOfMovesPopup                                = _appInject.UIService.OutOfMovesPopup;
            _outOfMovesPopup.CloseButtonClicked             += OutOfMovesPopup_ClosePopup;

            _newRecordPopup                                 = _appInject.UIService.NewRecordPopup;
            _newRecordPopup.CloseButtonClicked              += TeasingPopups_Closing;
            _newRecordPopup.ShareButtonClicked              += TeasingPopups_Closing;

            _beatedFriendsPopup                             = _appInject.UIService.BeatedFriendsPopup;
            _beatedFriendsPopup.Hiding                      += TeasingPopups_Closing;

            _lanmezaConnectPopup                              = _appInject.UIService.LanmezaConnectPopup;
            _lanmezaConnectPopup.ConnectButtonClicked         += LanmezaConnectPopup_Connect;

            _gameEventsScope                                = _appInject.GameController.GameEventScope;
            _gameEventsScope.GameStartedSignal.AddListener(Game_GameStarted);
            _gameEventsScope.GameFinishedSignal.AddListener(Game_GameFinished);
            _gameEventsScope.GameTargetCompletedSignal.AddListener(Game_GameTargetCompleted);
            _gameEventsScope.GameTargetFailedSignal.AddListener(Game_GameTargetFailed);
            _gameEventsScope.InputApprovingAwaitingSignal.AddListener(Game_InputApprovingAwaiting);

            _inGameCharacterMediator                        = new InGameCharacterMediator();
            _inGameCharacterMediator.Initialize(_appInject, _characterController);

            _inGameSoundMediator                            = new InGameSoundMediator();
            _inGameSoundMediator.Initialize(_appInject);

            _inGameEmotionalMediator                        = new InGameEmotionalMediator();
            _inGameEmotionalMediator.Initialize(_appInject, _emoTextController);

            _inGameMessageStrip                             = _appInject.UIService.InGameMessageStrip;
            _inGameMessageStrip.FaderButtonClicked          += InGameMessageStrip_FaderClicked;
            _goalReinforcementStrip = _appInject.UIService.GoalReinforcementStrip;
            _appInject.GameTutorialService.Setup();
            _appInject.UITutorialService.Setup();
        }

        /// <summary>
        /// Mirrors Setup: free power-ups are reset, every event and signal handler is removed,
        /// mediators are released and the references are nulled. After this runs, handlers that
        /// still fired would hit null fields, so the removals must stay complete.
        /// </summary>
        protected override void Clear()
        {
            _appInject.PowerupsCommands.ResetAllFreePowerUps();

            _appInject.ScreenManager.ScreenOrientationChanged             -= ScreenManager_ScreenOrientationChanged;

            _inGameCharacterMediator.Release();
            _inGameCharacterMediator                                      = null;

            _inGameSoundMediator.Release();
            _inGameSoundMediator                                          = null;
            
            _inGameEmotionalMediator.Release();
            _inGameEmotionalMediator = null;

            _inGameMessageStrip.FaderButtonClicked                        -= InGameMessageStrip_FaderClicked;
            _inGameMessageStrip                                           = null;
            
            _goalReinforcementStrip = null;

            _inGameWindow.SettingsPanel.CloseButtonClicked                -= InGameWindow_SettingsCloseClicked;
            _inGameWindow                                                 = null;

            _quitLevelPopup.QuitLevelButtonClicked -= QuitLevelPopup_QuitLevelClicked;
            _quitLevelPopup                                               = null;

            _levelTargetPopup.RetryButtonClicked                          -= LevelTargetPopup_RetryClicked;
            _levelTargetPopup.CloseButtonClicked                          -= LevelTargetPopup_ClosePopup;
            _levelTargetPopup.NextButtonClicked                           -= LevelTargetPopup_NextLevel;
            _levelTargetPopup.ResetAllFriends();
            _levelTargetPopup                                             = null;

            _appInject.ConnectToLanmezaSignal.RemoveListener(App_ConnectToLanmeza);
            _appInject.LanmezaConnectSuccessSignal.RemoveListener(App_LanmezaConnectSuccess);
            _appInject.BackButtonPressedSignal.RemoveListener(App_OnBackButtonPressed);
            _appInject.ConnectionStateChangedSignal.RemoveListener(App_ConnectionStateChanged);
            _appInject.GameTutorialService.Clear();
            _appInject.UITutorialService.Clear();

            _outOfMovesPopup.CloseButtonClicked                           -= OutOfMovesPopup_ClosePopup;
            _outOfMovesPopup                                              = null;

            _newRecordPopup.CloseButtonClicked                            -= TeasingPopups_Closing;
            _newRecordPopup.ShareButtonClicked                            -= TeasingPopups_Closing;
            _newRecordPopup                                               = null;

            _beatedFriendsPopup.Hiding                                    -= TeasingPopups_Closing;
            _beatedFriendsPopup                                           = null;

            _lanmezaConnectPopup.ConnectButtonClicked                       -= LanmezaConnectPopup_Connect;
            _lanmezaConnectPopup                                            = null;

            _gameEventsScope.GameStartedSignal.RemoveListener(Game_GameStarted);
            _gameEventsScope.GameFinishedSignal.RemoveListener(Game_GameFinished);
            _gameEventsScope.GameTargetCompletedSignal.RemoveListener(Game_GameTargetCompleted);
            _gameEventsScope.GameTargetFailedSignal.RemoveListener(Game_GameTargetFailed);
            _gameEventsScope.InputApprovingAwaitingSignal.RemoveListener(Game_InputApprovingAwaiting);
            _gameEventsScope                                              = null;

            _target                                                       = null;
            _currentPlayer                                                = null;
        }

        /// <summary>
        /// Activation returns at once; the real work runs in a coroutine so it can span more than
        /// one frame.
        /// </summary>
        protected override void Activation(StateType fromState)
        {
            StartCoroutine(ActivationWithDelay());
        }

        /// <summary>
        /// Cameras and the character are enabled and the window is shown first. Then one frame
        /// passes before SetupGameField reads the window's canvas and field rect and before the
        /// game is started. WasTutorial ends up true only on a tutorial level whose tutorial is not
        /// yet completed; replaying a finished tutorial level gives false.
        /// </summary>
        private IEnumerator ActivationWithDelay()
        {
            _gameFieldCamera.gameObject.SetActive(true);
            _characterCamera.gameObject.SetActive(true);
            _characterController.gameObject.SetActive(true);

            SetupCatCharacter();
            _appInject.UIService.Show(_appInject.UIService.InGameWindow);

            // Waits one frame, so the camera fitting and game start below run on the frame after
            // the window is shown rather than in the same frame.
            yield return null;

            SetupGameField();
            SetupEmoText();
            _appInject.GameController.StartGame();

            var levelNumber = _appInject.InGameModel.LevelNumber;

            if (_appInject.TutorialCommands.CheckIsTutorialLevel(levelNumber))
            {
                _appInject.InGameModel.WasTutorial = ! _appInject.TutorialCommands.HasTutorialCompleted(levelNumber);
            }
            else
            {
                _appInject.InGameModel.WasTutorial    = false;
            }

            _appInject.AnalyticsService.LogDDNAMissionsEvents("missionStarted", levelNumber);
        }

        /// <summary>
        /// Undoes the visual setup of activation. The fireworks instance is parented to this
        /// state's transform in ShowFireworks, so it is destroyed here when present; otherwise it
        /// would remain under the state for the next level.
        /// </summary>
        protected override void Deactivation(StateType toState)
        {
            if (null != _fireworksVFX)
            {
                UnityEngine.Object.DestroyImmediate(_fireworksVFX.gameObject);
            }
            
            _emoTextController.Reset();

            _gameFieldCamera.gameObject.SetActive(false);
            _characterCamera.gameObject.SetActive(false);
            _characterController.gameObject.SetActive(false);
        }

        #endregion


        #region AppEvents

        /// <summary>
        /// Only a transition to connected matters. The pending _failCallback runs once and is
        /// cleared, so later reconnections do nothing until a new failure sets it again.
        /// </summary>
        private void App_ConnectionStateChanged(bool isConnected)

        {
            if (isConnected && _failCallback != null)
            {
                _failCallback();
                _failCallback = null;
            }
        }

        /// <summary>
        /// Only the two failure popup types retry. A working connection re-enters the flow through
        /// ConnectToLanmezaSignal (handled by App_ConnectToLanmeza), and no connection shows the
        /// no-internet popup. Other popup types are ignored here.
        /// </summary>
        private void LanmezaConnectPopup_Connect(LanmezaConnectPopupType type)
        {
            if (type == LanmezaConnectPopupType.LanmezaConnectionFailed ||
                type == LanmezaConnectPopupType.NoLanmezaConnection)
            {
                _appInject.ConnectionService.CheckConnection(
                    () => { _appInject.ConnectToLanmezaSignal.Dispatch(); },
                    () => { _appInject.UIService.ShowNoInternetConnectionPopup(); });
            }
        }

        /// <summary>
        /// With internet, the loading popup is shown and a wait-timeout callback is installed
        /// before the connection attempt starts. If the timeout fires, it reports
        /// ResultConnection.Nope to App_LanmezaConnectSuccess, which only hides the loading popup.
        /// The timer is advanced in Update and stopped when a result arrives.
        /// </summary>
        private void App_ConnectToLanmeza()
        {
            if (_appInject.LanmezaCommands.HasInternet())
            {
                _appInject.UIService.ShowLoadingPopup();
                _appInject.ServerCommands.CallbackWaitOut = () =>
                {
                    App_LanmezaConnectSuccess(ResultConnection.Nope);
                };
                _appInject.LanmezaCommands.CheckAndConnectionToLanmeza();
            }
            else
            {
                _appInject.UIService.ShowNoInternetConnectionPopup();
            }
        }

        /// <summary>
        /// Advances the server wait timer every frame by the frame time. That timer drives the
        /// CallbackWaitOut installed in App_ConnectToLanmeza.
        /// </summary>
        public void Update()
        {
            _appInject.ServerCommands.UpdateTimeWait(Time.deltaTime);
        }

        /// <summary>
        /// Stops the wait timer first so the timeout cannot fire after a real result. Success moves
        /// on to login, whose failure callbacks both go to ServerCommands_LoginFail. Error and
        /// Exception reopen the connect popup in its failed form, and any other status, including
        /// the timeout's Nope, just hides the loading popup.
        /// </summary>
        private void App_LanmezaConnectSuccess(ResultConnection status)
        {
            _appInject.ServerCommands.StopTimeWait();
            switch (status)
            {
                case ResultConnection.Success:
                    _appInject.ServerCommands.CommonLogin(ServerCommands_LoginSuccess, ServerCommands_LoginFail, ServerCommands_LoginFail);
                    break;
                case ResultConnection.Error:
                case ResultConnection.Exception:
                    _appInject.UIService.HideLoadingPopup();
                    _appInject.UIService.ShowLanmezaConnectPopup(LanmezaConnectPopupType.LanmezaConnectionFailed);
                    break;
                default:
                    _appInject.UIService.HideLoadingPopup();
                    break;
            }
        }

        /// <summary>
        /// Ends the loading popup started in App_ConnectToLanmeza and announces that the post-login
        /// data step finished through LanmezaDownloadDataCompletedSignal.
        /// </summary>
        private void ServerCommands_LoginSuccess()
        {
            _appInject.UIService.HideLoadingPopup();
            _appInject.LanmezaDownloadDataCompletedSignal.Dispatch();
        }

        private void ServerCommands_LoginFail()
        {
            _appInject.UIService.HideLoadingPopup();
            _appInject.UIService.ShowLanmezaConnectPopup(LanmezaConnectPopupType.LanmezaConnectionFailed);
        }

        #endregion

        #region LevelTargetPopupEvents

        /// <summary>
        /// Restart path: after a successful connection check and HasLifes(0), the popup is hidden,
        /// WasTutorial is recomputed the same way as on activation, the start is logged, and the
        /// core restarts. Without lives the guard is cleared and the get-lives popup opens. On the
        /// restart branch the guard stays set until ShowLevelTargetPopup clears it for the next
        /// result.
        /// </summary>
        private void LevelTargetPopup_RetryClicked()
        {
            if (_levelTargetButtonPressed)
            {
                return;
            }
            _levelTargetButtonPressed = true;
            _appInject.ConnectionService.CheckConnection(
                () =>
                {
                    _appInject.UITutorialEndedSignal.Dispatch();
                    
                    
                    if (_appInject.ClientService.HasLifes(0))
                    {
                        _appInject.UIService.Hide(_levelTargetPopup);

                        var levelNumber = _appInject.InGameModel.LevelNumber;
                        
                        if (_appInject.TutorialCommands.CheckIsTutorialLevel(levelNumber))
                        {
                            _appInject.InGameModel.WasTutorial = ! _appInject.TutorialCommands.HasTutorialCompleted(levelNumber);
                        }
                        else
                        {
                            _appInject.InGameModel.WasTutorial    = false;
                        }

                        _appInject.AnalyticsService.LogDDNAMissionsEvents("missionStarted", levelNumber);
                        _appInject.GameController.RestartGame();
                        _inGameWindow.OnReestartClicked();
                    }
                    else
                    {
                        _levelTargetButtonPressed = false;
                        _appInject.UIService.ShowGetLivesPopup();
                    }
                },
                () =>
                {
                    _appInject.UIService.ShowNoInternetConnectionPopup();
                    _levelTargetButtonPressed        = false;
                });
        }

        /// <summary>
        /// Ignored while the UI tutorial runs or its arrow is shown, so the tutorial cannot be
        /// skipped by closing the popup. Example: with LastUnlockedLevel 8 and level 7 just won for
        /// the first time (_canMoveToNext true), IsMoveToNextNode is set. Any close while
        /// LastUnlockedLevel is 5 or less also sets IsActivateNextLevel.
        /// </summary>
        private void LevelTargetPopup_ClosePopup()
        {
            if (_appInject.TutorialModel.IsUITutorialEnabled || _appInject.UITutorialService.IsUITutorialArrowVisible())
            {
                return;
            }
            if (_levelTargetButtonPressed)
            {
                return;
            }
            _levelTargetButtonPressed = true;
            _appInject.ConnectionService.CheckConnection(
                () =>
                {
                    if (_currentPlayer.LastUnlockedLevel - 1 == _appInject.InGameModel.LevelNumber && _canMoveToNext)
                    {
                        _currentPlayer.IsMoveToNextNode = true;
                    }
                    if (_currentPlayer.LastUnlockedLevel <= 5)
                    {
                        _currentPlayer.IsActivateNextLevel = true;
                    }

                    ChangeState();
                    _levelTargetButtonPressed = false;
                },
                () =>
                {
                    // Offline with the tutorial arrow visible: the arrow is hidden and
                    // SetTutorialArrowToNextButton is queued in _failCallback to restore it once
                    // App_ConnectionStateChanged sees a connection.
                    if (_appInject.UITutorialService.IsUITutorialArrowVisible())
                    {
                        _appInject.UITutorialHideArrowSignal.Dispatch();
                        _failCallback = SetTutorialArrowToNextButton;
                    }
                    _appInject.UIService.ShowNoInternetConnectionPopup();
                    _levelTargetButtonPressed        = false;
                });
        }

        /// <summary>
        /// Like the close handler, but the frontier check (level equals LastUnlockedLevel minus
        /// one) always activates the next level, while moving to the next node still needs
        /// _canMoveToNext. The guard is not cleared on the connected branch because ChangeState
        /// leaves this state.
        /// </summary>
        private void LevelTargetPopup_NextLevel()
        {
            if (_levelTargetButtonPressed)
            {
                return;
            }
            _levelTargetButtonPressed = true;
            _appInject.ConnectionService.CheckConnection(

                () => //connected
                {
                    _appInject.UITutorialEndedSignal.Dispatch();
                    if (_currentPlayer.LastUnlockedLevel - 1 == _appInject.InGameModel.LevelNumber)
                    {
                        if (_canMoveToNext)
                        {
                            _currentPlayer.IsMoveToNextNode = true;
                        }
                        _currentPlayer.IsActivateNextLevel = true;
                    }
                    ChangeState();
                },
                () => //not connected
                {
                    if (_appInject.UITutorialService.IsUITutorialArrowVisible())
                    {
                        _appInject.UITutorialHideArrowSignal.Dispatch();
                        _failCallback = SetTutorialArrowToNextButton;
                    }
                    _appInject.UIService.ShowNoInternetConnectionPopup();
                    _levelTargetButtonPressed        = false;
                });
        }

        #endregion


        #region GoalNoStepsPopup

        /// <summary>
        /// Uses the same condition as ShowQuitLevelPopup, so the popup type shown matches the
        /// outcome. When the level limits moves and a life is held, the life is spent, the level is
        /// recorded as lost and the result popup opens. Otherwise the held life is released without
        /// a loss, the player is saved, the level's stored result is kept, and the app moves to
        /// LoadingLobby after half a second.
        /// </summary>
        private void QuitLevelPopup_QuitLevelClicked()
        {
            if (_target.limitation.isTakeStep() && _appInject.ClientService.IsTakeLife)
            {
                _appInject.ClientService.TakeLife(false);
                _appInject.ClientService.RemoveLife(0);
                _appInject.LevelsCommands.LoseLevel(_appInject.InGameModel.LevelNumber);

                _appInject.AnalyticsService.LogDDNAMissionsEvents("missionAbandoned", _appInject.InGameModel.LevelNumber);
                
                _appInject.UIService.Hide(_quitLevelPopup);
                ShowLevelTargetPopup();
            }
            else
            {
                _appInject.ClientService.TakeLife(false);
                _appInject.PlayerCommands.SaveLocalPlayer(true);
                var levelNumber = _appInject.InGameModel.LevelNumber;
                var level       = _appInject.LevelModel.GetLevel(levelNumber);
                _appInject.InGameModel.LevelResult = level.Result;
                CompleteInGameState();
            }
        }

        #endregion


        #region GameEvents

        /// <summary>
        /// Every start, including a continue, clears _canMoveToNext and unlocks character input.
        /// Only a fresh start captures the target, starts the music, takes a life (TakeLife(true)),
        /// saves the player, and shows the goal strip, which closes itself after
        /// DelayForStripsClose.
        /// </summary>
        private void Game_GameStarted(ITarget target, bool isContinue)
        {
             _canMoveToNext = false;
             _characterController.LockInput(false);

            if (isContinue)
                return;

            _target = target;
            _appInject.SoundService.PlayMusic(AppSounds.GameMusic, false, true);
            _appInject.ClientService.TakeLife(true);
            _appInject.PlayerCommands.SaveLocalPlayer(true);

            _appInject.UIService.Show(_goalReinforcementStrip);
            StartCoroutine(DelayedGoalReinforcementStripClosing());
        }

        /// <summary>
        /// Acts on the LevelState stored by the preceding completed or failed event; states other
        /// than the three handled fall through with no action. The state is always reset to
        /// NO_STATE so a later finish without a new completed or failed event does nothing.
        /// </summary>
        private void Game_GameFinished(ITarget target)
        {
            var levelNumber = _appInject.InGameModel.LevelNumber;
            switch (_targetState)
            {
                case LevelState.NO_MORE_MOVES:
                    _appInject.LevelsCommands.NoMoreMovesLevel(levelNumber);
                    var noStepLevel = _appInject.LevelsCommands.GetLevel(levelNumber);
                    _appInject.InGameModel.LevelResult    = noStepLevel.Result;
                    _appInject.UIService.ShowMessageStrip(InGameMessageStripType.NoPossibleMoves);
                    StartCoroutine(DelayedMessageStripClosing());

                    // The held life is spent here, so the ShowLevelTargetPopup that follows from
                    // the strip does not remove a second one.
                    if (_appInject.ClientService.IsTakeLife)
                    {
                        _appInject.ClientService.TakeLife(false);
                        _appInject.ClientService.RemoveLife();
                    }
                    break;
                case LevelState.FAIL:
                    // During the guided part of the game (tutorial needed and the Hard category
                    // not done), a failure is recorded as a loss straight away and the result
                    // popup opens after a delay. Otherwise the out-of-moves popup is shown, and
                    // closing it records the loss in OutOfMovesPopup_ClosePopup.
                    if (_appInject.TutorialModel.IsNeedTutorial && ! _appInject.TutorialCommands.IsTutorialCompleteByCategory(TutorialCategoryType.Hard))
                    {
                            _appInject.LevelsCommands.LoseLevel(levelNumber);
                            StartCoroutine(ShowLevelTargetPopupWithDelay());
                    }
                    else
                    {
                        _appInject.UIService.ShowOutOfMovesPopup();
                    }
                    break;
                case LevelState.COMPLETE:
                    _inGameWindow.SettingsPanel.SetCloseButtonInteractale(true);
                    // Both reads happen before CompleteLevel. IsLevelComplete gives whether the
                    // level was already beaten, and GetScoreByLevel gives the previous score for
                    // the record check. Calling CompleteLevel first would make both report this
                    // run. Releasing the life with TakeLife(false) first means
                    // ShowLevelTargetPopup will not remove a life after a win.
                    if (!_canMoveToNext)
                    {
                        _canMoveToNext = ! _appInject.LevelsCommands.IsLevelComplete(levelNumber);
                    }
                    _appInject.ClientService.TakeLife(false);
                    var collected = target.userScore.collected;
                    var lastResult = _appInject.LevelsCommands.GetScoreByLevel(levelNumber);
                    _appInject.LevelsCommands.CompleteLevel(levelNumber, collected, target.getStarsCount());
                    CheckPlayerScoresRecord(collected, lastResult);
                    break;
            }
            _targetState = LevelState.NO_STATE;
        }

        /// <summary>
        /// Input is locked and the victory animation starts on every target completion. For
        /// FIREWORK the remaining moves are stored, the settings close button is disabled until
        /// GameFinished reports COMPLETE, and the fireworks effect is spawned.
        /// </summary>
        private void Game_GameTargetCompleted(ITarget target, LevelState targetState)
        {
            _characterController.LockInput(true);
            _targetState = targetState;

            _characterController.ChangeState(CatCharacterState.VictoryBegin);
            
            if (targetState == LevelState.FIREWORK)
            {
                _appInject.InGameModel.RemainingMoves = target.limitation.currentValue;
                _inGameWindow.SettingsPanel.SetCloseButtonInteractale(false);
                ShowFireworks();
            }
        }

        /// <summary>
        /// Only records the state; all handling waits for GameFinished.
        /// </summary>
        private void Game_GameTargetFailed(ITarget target, LevelState targetState)
        {
            _targetState = targetState;
        }

        #endregion


        #region CheckRecordLogic

        /// <summary>
        /// Asks which friends the new score beats relative to the previous one. A null list counts
        /// as zero. With none, or on request failure, the result popup opens after
        /// DelayForAfterLevelShow. With some, they are stored on InGameModel for the new record
        /// popup, which then leads back to ShowLevelTargetPopup through TeasingPopups_Closing.
        /// </summary>
        private void CheckPlayerScoresRecord(int newRecord, int lastRecord)
        {
            _appInject.ClientService.GetBeatedFriends(_appInject.InGameModel.LevelNumber, newRecord, lastRecord, 
                (beatedFriends) => 
                {
                    var beatedFriendsCount = (beatedFriends == null) ? 0 : beatedFriends.Count;
                    DebugUtils.Log($"Check new record, new scores = {newRecord}, old scores = {lastRecord}, beated friends count = {beatedFriendsCount}");
                    if (beatedFriendsCount == 0)
                    {
                        StartCoroutine(ShowLevelTargetPopupWithDelay());
                    }
                    else
                    {
                        _appInject.InGameModel.BeatedFriends = beatedFriends;
                        StartCoroutine(ShowNewRecordPopupWithDelay());
                    }
                },
                () =>
                {
                    StartCoroutine(ShowLevelTargetPopupWithDelay());
                });
        }
        
        /// <summary>
        /// Only the no-possible-moves strip leads to the result popup; fader taps on other strip
        /// types are ignored here.
        /// </summary>
        private void InGameMessageStrip_FaderClicked()
        {
            if (_inGameMessageStrip.MessageStripType == InGameMessageStripType.NoPossibleMoves)
            {
                ShowLevelTargetPopup();
            }
        }

        private IEnumerator ShowNewRecordPopupWithDelay()
        {
            yield return new WaitForSeconds(DelayForNewRecordShow);

            _appInject.UIService.Show(_newRecordPopup);
        }

        private IEnumerator ShowLevelTargetPopupWithDelay()
        {
            yield return new WaitForSeconds(DelayForAfterLevelShow);

            ShowLevelTargetPopup();
        }

        /// <summary>
        /// Single route to the result popup. If a life is still held (a loss path that did not
        /// spend it), it is spent here. The popup type and music follow _target.complete, and the
        /// button guard is cleared so the popup's buttons respond again.
        /// </summary>
        private void ShowLevelTargetPopup()
        {
            if (_appInject.ClientService.IsTakeLife)
            {
                _appInject.ClientService.TakeLife(false);
                 _appInject.ClientService.RemoveLife();
            }

            string           sound;
            LevelTargetPopupType type;
            if (_target.complete)
            {
                sound = AppSounds.WinMusic;
                type  = LevelTargetPopupType.AfterLevelWin;
            }
            else
            {
                sound = AppSounds.LoseMusic;
                type  = LevelTargetPopupType.AfterLevelLose;
            }
            _levelTargetPopup.SetType(type);
            _appInject.SoundService.PlayMusic(sound, false);
            _levelTargetButtonPressed = false;
            _appInject.UIService.Show(_levelTargetPopup);
        }

        /// <summary>
        /// A popup still in its PreLevel form leads back to the journey map; after a level result
        /// it leads to the Finishing state.
        /// </summary>
        private void ChangeState()
        {
            var nextState = _levelTargetPopup.LevelTargetPopupType == LevelTargetPopupType.PreLevel
                ? StateType.HomeJourney
                : StateType.Finishing;
            _appInject.StateManager.Activate(nextState);
        }

        #endregion


        #region NoMovesEvents

        /// <summary>
        /// Closing the out-of-moves popup without continuing records the level as lost before
        /// showing the lose result.
        /// </summary>
        private void OutOfMovesPopup_ClosePopup()
        {
            _appInject.LevelsCommands.LoseLevel(_appInject.InGameModel.LevelNumber);
            ShowLevelTargetPopup();
        }

        #endregion


        #region TeasingPopups

        /// <summary>
        /// Shared by the new record popup's close and share buttons and the beaten friends popup's
        /// hiding, so each of them ends at the result popup.
        /// </summary>
        private void TeasingPopups_Closing()
        {
            ShowLevelTargetPopup();
        }

        #endregion


        #region Filed Events

        /// <summary>
        /// Approval flow for input the core holds back. Ordinary moves, and any input while
        /// NetworkService reports no connection, are approved immediately without consuming
        /// anything on the server. A power-up on its tutorial level uses a local free power-up.
        /// Otherwise the server must confirm consumption; on refusal the local amount is set to 0,
        /// the power-up is deactivated, and the input is never approved.
        /// </summary>
        private void Game_InputApprovingAwaiting(CoreInputType inputType)
        {
            var levelNumber = _appInject.InGameModel.LevelNumber;
            var powerUpType = DomainTypeConverter.GetPowerUpType(inputType);
            if (powerUpType == PowerUpType.None || ! NetworkService.IsConnect())
            {
                Game_InputApprovingAwait_Success(inputType);
                return;
            }


            if (_appInject.TutorialModel.IsGameTutorialEnabled && _appInject.TutorialCommands.CheckPowerUpTutorialLevel(_appInject.InGameModel.LevelNumber, powerUpType))
            {
                _appInject.PowerUpModel.MinusFreePowerUp(powerUpType);

                _appInject.AnalyticsService.LogDDNABoosterUsedEvent(powerUpType);
                
                Game_InputApprovingAwait_Success(inputType);
            }
            else
            {
                _appInject.ServerCommands.LevelConsumePowerUp(levelNumber, powerUpType,
                    () =>
                    {
                        _appInject.AnalyticsService.LogDDNABoosterUsedEvent(powerUpType);
                        
                        Game_InputApprovingAwait_Success(inputType);
                    },
                   () =>
                    {
                        _appInject.PowerUpModel.SetAmountPowerUp(powerUpType, 0);
                        _appInject.GameController.DeactivatePowerUp();
                    });
            }
        }

        /// <summary>
        /// For the line, 3x3 and single-cell power-ups, approval is deferred to the character's
        /// one-shot action callback, so the board effect lands at that point in the animation. Swap
        /// and shuffle are approved at once and only animate afterwards. Any non-power-up input is
        /// simply approved.
        /// </summary>
        private void Game_InputApprovingAwait_Success(CoreInputType inputType)
        {
            Action approveInputCallback = _appInject.GameController.ApproveInput;
            switch (inputType)
            {
                case CoreInputType.PowerupRemoveLine:
                    _characterController.SetActionOnceCallback(approveInputCallback);
                    _characterController.ChangeState(CatCharacterState.WithBoer);
                    _appInject.CharacterPowerUpAnimationStartedSignal.Dispatch();
                    break;
                case CoreInputType.PowerupRemove3Group3x3:
                    _characterController.SetActionOnceCallback(approveInputCallback);
                    _characterController.ChangeState(CatCharacterState.TNT);
                    _appInject.CharacterPowerUpAnimationStartedSignal.Dispatch();
                    break;
                case CoreInputType.PowerupRemoveOne:
                    _characterController.SetActionOnceCallback(approveInputCallback);
                    _characterController.ChangeState(CatCharacterState.WithPick);
                    _appInject.CharacterPowerUpAnimationStartedSignal.Dispatch();
                    break;
                case CoreInputType.PowerupSwapTwo:
                    approveInputCallback();
                    _characterController.ChangeState(CatCharacterState.WithPaw);
                    _appInject.CharacterPowerUpAnimationStartedSignal.Dispatch();
                    break;
                case CoreInputType.PowerupShuffle:
                    approveInputCallback();
                    _characterController.ChangeState(CatCharacterState.Scared);
                    _appInject.CharacterPowerUpAnimationStartedSignal.Dispatch();
                    break;
                default:
                    approveInputCallback();
                    break;
            }
        }

        #endregion


        #region Visual

        /// <summary>
        /// Refits the camera and field position, since the canvas and field rect change with
        /// orientation.
        /// </summary>
        private void ScreenManager_ScreenOrientationChanged(ScreenOrientationType orientationType)
        {
            SetupGameField();
        }

        /// <summary>
        /// Tints the cat using the environment of the journey that contains the current level, and
        /// puts it back in Idle with input unlocked.
        /// </summary>
        public void SetupCatCharacter()
        {
            var levelNumber    = _appInject.InGameModel.LevelNumber;
            var journey        = _appInject.JourneyModel.GetJourney(levelNumber);
            var journeyNumber  = journey.Number;
            var environment    = _appInject.EnvironmentModel.GetInGameEnvironmentByNumber(journeyNumber);
            var tint           = _appInject.ColorProvider.Get(environment.CatTintColor);
            var rim            = _appInject.ColorProvider.Get(environment.CatRimColor);

            _characterController.LockInput(false);
            _characterController.ChangeState(CatCharacterState.Idle, true);
            _characterController.SetColors(tint, rim);
        }

        /// <summary>
        /// Scales the orthographic camera so the field's max size fits the UI field rect, then
        /// moves the field under that rect. Example: canvas height 1920, rect width 1000, max size
        /// 9 gives gameFieldMaxSize 900, scale 0.9 and orthographicSize 1920/100/2*0.9 = 8.64. The
        /// rect's position is taken to screen space by the UI camera and back to world space by the
        /// field camera, and the field keeps its own z.
        /// </summary>
        private void SetupGameField()
        {
            Canvas      canvas                = _inGameWindow.Canvas;
            var         canvasRect            = canvas.rectTransform().rect;
            var         uiCamera              = canvas.worldCamera;
            var         gameFieldRectTransform = _inGameWindow.GameFieldRectTransform;
            var         gameFieldRect         = gameFieldRectTransform.rect;
            float       gameFieldSize         = _appInject.GameController.GetGameFieldMaxSize();
            float       gameFieldMaxSize      = gameFieldSize * 100f;
            var         cameraFitScale        = gameFieldMaxSize / gameFieldRect.size.x;
            _gameFieldCamera.orthographicSize = canvasRect.size.y / 100f / 2 * cameraFitScale;

            var        gameFieldUIPosition = uiCamera.WorldToScreenPoint(gameFieldRectTransform.position);
            var        gameFieldPosition   = _gameFieldCamera.ScreenToWorldPoint(gameFieldUIPosition);
            Transform  gameField           = _appInject.GameController.GameField;
            gameField.position = new Vector3(gameFieldPosition.x, gameFieldPosition.y, gameField.position.z);
        }

        /// <summary>
        /// Positions the emotion text from the field position, so it must run after SetupGameField
        /// has moved the field.
        /// </summary>
        public void SetupEmoText()
        {
            var gameField         = _appInject.GameController.GameField;
            _emoTextController.Setup(gameField.position);
        }

        #endregion


        #region Fireworks

        /// <summary>
        /// Spawns the fireworks prefab at the field, parented to this state, and keeps the instance
        /// so Deactivation can destroy it.
        /// </summary>
        private void ShowFireworks()
        {
            var  gameField      = _appInject.GameController.GameField;
            var  fireworkPrefab = _appInject.PrefabProvider.Get(AppPrefabs.InGameFireworks);
            _fireworksVFX = UnityEngine.Object.Instantiate(fireworkPrefab).GetComponent<BoosterVFXControl>();
            _fireworksVFX.transform.parent = transform;
            _fireworksVFX.transform.position = gameField.position;
            _fireworksVFX.PlayVFX(false);
        }

        #endregion


        #region HelperMethods

        /// <summary>
        /// Leaves the level for the lobby loading state after 0.5 seconds, started as a coroutine
        /// on this state.
        /// </summary>
        private void CompleteInGameState()
        {
            StartCoroutine(_appInject.StateManager.ActivateWithDelay(StateType.LoadingLobby, 0.5f));
        }

        /// <summary>
        /// Calls the strip's fader handler after DelayForStripsClose, so the no-moves strip moves
        /// on even without a tap.
        /// </summary>
        private IEnumerator DelayedMessageStripClosing()
        {
            yield return new WaitForSeconds(DelayForStripsClose);

            _inGameMessageStrip.OnFaderButtonClicked();
        }

        private IEnumerator DelayedGoalReinforcementStripClosing()
        {
            yield return new WaitForSeconds(DelayForStripsClose);
            _appInject.UIService.Hide(_goalReinforcementStrip);
        }

        /// <summary>
        /// The LoseLife variant is chosen when the level limits moves and a life is currently held;
        /// this matches the branch taken in QuitLevelPopup_QuitLevelClicked.
        /// </summary>
        private void ShowQuitLevelPopup()
        {
            QuitLevelPopupType type;
            if (_target.limitation.isTakeStep() && _appInject.ClientService.IsTakeLife)
            {
                type = QuitLevelPopupType.LoseLife;
            }
            else
            {
                type = QuitLevelPopupType.DontLoseLife;
            }
            _appInject.UIService.ShowQuitLevelPopup(type);
        }

        #endregion
        
        #region Callbacks

        private void InGameWindow_SettingsCloseClicked()
        {
            ShowQuitLevelPopup();
        }

        /// <summary>
        /// Back is ignored during either tutorial and while the loading or no-internet popup is on
        /// top. Other popups are hidden and then given the same follow-up as their own close
        /// button, so back on the result popup still runs the connection-checked close. With no
        /// popup, back first hides an open settings panel, and only otherwise asks to quit.
        /// </summary>
        private void App_OnBackButtonPressed()
        {
            if (_appInject.TutorialModel.IsGameTutorialEnabled || _appInject.TutorialModel.IsUITutorialEnabled)
            {
                return;
            }
            var uiService = _appInject.UIService;
            if(uiService.HasOpenedPopups())
            {
                UIPopupView popup = uiService.GetCurrentPopup();
                if(popup == uiService.LoadingPopup)
                    return;
                if(popup == uiService.NoInternetConnectionPopup)
                    return;
                
                uiService.HideCurrentPopup();
                if(popup == uiService.OutOfMovesPopup)
                {
                    OutOfMovesPopup_ClosePopup();
                }
                if(popup == uiService.LevelTargetPopup)
                {
                    LevelTargetPopup_ClosePopup();
                }
                if(popup == uiService.NewRecordPopup)
                {
                    TeasingPopups_Closing();
                }
            }
            else
            {
                if(_inGameWindow.SettingsPanel.IsSettingsPanelVisible)
                {
                    _inGameWindow.SettingsPanel.HideSettingsPanel();
                }
                else
                {
                    ShowQuitLevelPopup();
                }
            }
        }

        #endregion

        #region TutorialHelper

        /// <summary>
        /// Points the tutorial arrow at the popup's next button, passing the popup's close clip
        /// length.
        /// </summary>
        private void SetTutorialArrowToNextButton()
        {
            _appInject.UITutorialPositioningArrowSignal.Dispatch(_levelTargetPopup.GetCloseClipLength(),
                ArrowPositioningType.OnTheLeft, _levelTargetPopup.NextButtonRect);
        }

        #endregion
    }
}
