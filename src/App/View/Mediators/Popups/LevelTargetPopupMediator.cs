/*
 * Drives the level goal popup in three modes: before a level it shows saved stars and the level
 * goals, and after a win or a loss it shows the result stars, the score and a message. Each time
 * the popup is shown, Setup fills it from InGameModel and then loads the friends leaderboard.
 * Every action that needs the network runs through ConnectionService.CheckConnection. When the
 * check fails, the action is pushed onto _failCallbacks, and the no-internet popup is shown. When
 * a connected state is signalled while the popup is still shown, the queued actions are popped and
 * run, the newest first. Hard tutorial levels also get an arrow over the Play or Next button,
 * which is hidden while offline and shown again on reconnect.
 */
using System;
using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.type;
using Modules.App.Data.Levels;
using Modules.App.Data.Tutorial;
using Modules.App.Data.Users;
using Modules.App.Extensions;
using Modules.App.Helpers;
using Modules.App.Services.Audio.Const;
using Modules.App.Services.Const;
using Modules.App.Services.State.Types;
using Modules.App.Services.Store;
using Modules.App.View.Mediators.Base;
using Modules.App.View.UI.Panels;
using Modules.App.View.UI.Panels.PopupsPanels;
using Modules.App.View.UI.Panels.PopupsPanels.Tutorial;
using Modules.App.View.UI.Popups;
using UnityEngine;

namespace Modules.App.View.Mediators.Popups
{
    public class LevelTargetPopupMediator : PopupViewMediator
    {
        /// <summary>
        /// Read on every access, so it always returns whichever player PlayerModel currently holds.
        /// </summary>
        private Player _currentPlayer
        {
            get { return _appInject.PlayerModel.CurrentPlayer; }
        }

        private LevelTargetPopup    _levelTargetPopup;
        /// <summary>
        /// Assigned in Setup only when TutorialModel.IsNeedTutorial is true; otherwise it keeps the
        /// value from an earlier show. It gates every tutorial arrow and every
        /// UITutorialEndedSignal dispatch in this class.
        /// </summary>
        private bool                _isHardTutorialLevel;

        /// <summary>
        /// Reset to OnTheLeft at the start of each Setup and passed unchanged to every arrow
        /// positioning dispatch.
        /// </summary>
        private ArrowPositioningType _tutorailArrowPositioningType;

        private bool _buttonPressed;

        /// <summary>
        /// Actions deferred while offline and replayed on reconnect. A new stack is created on each
        /// show and set to null on hide, and it is last-in first-out, so the action pushed last
        /// runs first.
        /// </summary>
        private Stack<Action> _failCallbacks;

        /// <summary>
        /// The view events and the two app signals stay subscribed for the mediator's whole active
        /// life, while the connection-state listener is added and removed per show in Showing and
        /// Hiding.
        /// </summary>
        protected override void Activation()
        {
            _levelTargetPopup = (LevelTargetPopup) _view;
            _levelTargetPopup.Showing += LevelTargetPopup_Showing;
            _levelTargetPopup.Hiding += LevelTargetPopup_Hiding;
            _levelTargetPopup.PlayButtonClicked += LevelTargetPopup_PlayClicked;
            _levelTargetPopup.NextButtonClicked += LevelTargetPopup_NextClicked;
            _levelTargetPopup.RetryButtonClicked += LevelTargetPopup_RetryClicked;
            _levelTargetPopup.CloseButtonClicked += LevelTargetPopup_CloseClicked;
            _levelTargetPopup.ConnectButtonClicked += LevelTargetPopup_ConnectClicked;
            _levelTargetPopup.PlayStarsSound += LevelTargetPopup_PlayStarsSound;
            _appInject.FriendAvatarUpdateSignal.AddListener(LevelTargetPopup_UpdateFriendAvatars);
            _appInject.LanmezaDownloadDataCompletedSignal.AddListener(LevelTargetPopup_LanmezaDownloadDataCompleted);
        }

        /// <summary>
        /// Clears the friends board before the view reference is dropped, because every handler
        /// here dereferences _levelTargetPopup.
        /// </summary>
        protected override void Deactivation()
        {
            _levelTargetPopup.Showing -= LevelTargetPopup_Showing;
            _levelTargetPopup.Hiding -= LevelTargetPopup_Hiding;
            _levelTargetPopup.PlayButtonClicked -= LevelTargetPopup_PlayClicked;
            _levelTargetPopup.NextButtonClicked -= LevelTargetPopup_NextClicked;
            _levelTargetPopup.RetryButtonClicked -= LevelTargetPopup_RetryClicked;
            _levelTargetPopup.CloseButtonClicked -= LevelTargetPopup_CloseClicked;
            _levelTargetPopup.ConnectButtonClicked -= LevelTargetPopup_ConnectClicked;
            _levelTargetPopup.PlayStarsSound -= LevelTargetPopup_PlayStarsSound;
            _levelTargetPopup.ResetAllFriends();
            _levelTargetPopup = null;
            _appInject.FriendAvatarUpdateSignal.RemoveListener(LevelTargetPopup_UpdateFriendAvatars);
            _appInject.LanmezaDownloadDataCompletedSignal.RemoveListener(LevelTargetPopup_LanmezaDownloadDataCompleted);
        }

        /// <summary>
        /// Maps star 1, 2 or 3 to its appearance sound. Any other ID leaves audioKey as
        /// string.Empty, and that value is still passed to PlaySfx.
        /// </summary>
        private void LevelTargetPopup_PlayStarsSound(int starID)
        {
            
            string audioKey = string.Empty;
            switch (starID)
            {
                case 1:
                    audioKey = AppSounds.StarWinAppearance1;
                    break;
                case 2:
                   audioKey = AppSounds.StarWinAppearance2;
                    break;
                case 3:
                     audioKey = AppSounds.StarWinAppearance3;
                    break;
            }

                _appInject.SoundService.PlaySfx(audioKey);
        }

        private void LevelTargetPopup_Showing()
        {
            _appInject.SoundService.PlayOpenPopupSfx();
            // The stack must exist before Setup runs, because the offline branch of Setup pushes
            // onto it.
            _failCallbacks = new Stack<Action>();
            // Subscribing here rather than in Activation means queued actions replay only while
            // the popup is shown.
            _appInject.ConnectionStateChangedSignal.AddListener(App_ConnectionStateChanged);
            _buttonPressed = false;
            Setup();
        }

        private void LevelTargetPopup_Hiding()
        {
            _appInject.SoundService.PlayClosePopupSfx();
            _failCallbacks = null;
            _appInject.ConnectionStateChangedSignal.RemoveListener(App_ConnectionStateChanged);
            // Hiding the popup also ends a hard-level UI tutorial that is still enabled, whichever
            // popup type was shown.
            if (_isHardTutorialLevel && _appInject.TutorialModel.IsUITutorialEnabled)
            {
                _appInject.UITutorialEndedSignal.Dispatch();
            }
        }

        private void App_ConnectionStateChanged(bool isConnected)
        {
            // After Hiding, _failCallbacks is null, so a late reconnect runs nothing. Example: an
            // offline pre-level show pushes the board reload and then the Play arrow, so on
            // reconnect the arrow is shown again first and the board reloads second.
            if (isConnected && _failCallbacks != null)
            {
                while (_failCallbacks.Count > 0)
                {
                    Action action = _failCallbacks.Pop();
                    action();
                }
            }
        }

        /// <summary>
        /// Runs on every show. It reads the level number and target from InGameModel, fills the
        /// popup according to its LevelTargetPopupType, and finally loads or queues the friends
        /// board.
        /// </summary>
        public void Setup()
        {
            int levelNumber = _appInject.InGameModel.LevelNumber;
            ITarget levelTarget = _appInject.InGameModel.LevelTarget;
            TypeTarget targetType = levelTarget.type;

            _levelTargetPopup.SetFriendsScorePanelActive(true);
            _tutorailArrowPositioningType = ArrowPositioningType.OnTheLeft;

            if (_appInject.TutorialModel.IsNeedTutorial)
            {
                _isHardTutorialLevel = _appInject.TutorialCommands.CheckLevelOnTutorialCategory(TutorialCategoryType.Hard, levelNumber);
            }

            _levelTargetPopup.Setup(targetType.GetGoalPanelType());
            _levelTargetPopup.SetLevelNumberTextValue(_appInject.LocalizationService.Get(AppTexts.LevelTarget_Title), levelNumber);

            switch (_levelTargetPopup.LevelTargetPopupType)
            {
                case LevelTargetPopupType.PreLevel:
                    // Check connection
                    _appInject.ConnectionService.CheckConnection(() =>
                        {
                            // Shows the arrow only while this level's tutorial is not completed,
                            // timing it with the length of the open clip so it appears once the
                            // popup has opened.
                            if (_isHardTutorialLevel && !_appInject.TutorialCommands.HasTutorialCompleted(levelNumber))
                            {
                                _appInject.UITutorialStartedSignal.Dispatch();
                                _appInject.UITutorialPositioningArrowSignal.Dispatch(_levelTargetPopup.GetOpenClipLength(), _tutorailArrowPositioningType,
                                                                                     _levelTargetPopup.PlayButtonRect, 25f);
                            }
                        },
                        () =>
                        {
                            // no connection
                        });

                    // Stars come from the saved level record, and a level that is not completed
                    // shows 0.
                    int levelStars = 0;
                    Level level = _appInject.LevelsCommands.GetLevel(levelNumber);
                    if (level.IsCompleted)
                    {
                        levelStars = level.AmountStars;
                    }
                    _levelTargetPopup.SetStarsActive(levelStars,false);

                    List<TrSetting> settings = levelTarget.configuration;
                    switch (targetType)
                    {
                        case TypeTarget.CLEAR_FLOOR:
                            _levelTargetPopup.SetGoalText(_appInject.LocalizationService.Get(AppTexts.LevelTargetGoal_ClearFloor));

                            // Find takes the first FLOOR setting. Its leftOfCollected and complete
                            // values feed the single floor goal element.
                            TrSetting floorSettings = settings.Find(settings_ => settings_.type == TypeTrSetting.FLOOR);
                            _levelTargetPopup.SetupGoalElement(GoalElementType.FloorElement, floorSettings.leftOfCollected, floorSettings.complete);
                            break;
                        case TypeTarget.RECIPE:
                        case TypeTarget.RECIPE_SPECIAL:
                            // Both recipe kinds share the goal element setup below and differ only
                            // in the goal text: RECIPE_SPECIAL uses the bottom-row text and RECIPE
                            // uses the recipe text.
                            string goalTextId = targetType == TypeTarget.RECIPE_SPECIAL ? AppTexts.LevelTargetGoal_BottomRow : AppTexts.LevelTargetGoal_Recipe;
                            _levelTargetPopup.SetGoalText(_appInject.LocalizationService.Get(goalTextId));

                            // Optional settings are skipped. For example, three ELEMENT settings
                            // of which one is optional produce two goal elements, each typed from
                            // its component.
                            List<TrSetting> elementGoals = settings.FindAll(setting => setting.type == TypeTrSetting.ELEMENT && !setting.optional);
                            int elementGoalCount = elementGoals.Count;
                            for (int i = 0; i < elementGoalCount; i++)
                            {
                                TrSetting elementGoal = elementGoals[i];
                                GoalElementType elementType = elementGoal.component.GetGoalElementType();
                                _levelTargetPopup.SetupGoalElement(elementType, elementGoal.leftOfCollected, elementGoal.complete);
                            }
                            break;
                        case TypeTarget.HIGHT_SCORE:
                            _levelTargetPopup.SetGoalText(_appInject.LocalizationService.Get(AppTexts.LevelTargetGoal_HighScore));

                            // A high-score target shows only a number, the leftOfCollected value
                            // of the first SCORE setting, and no goal elements.
                            TrSetting scoreSettings = settings.Find(settings_ => settings_.type == TypeTrSetting.SCORE);
                            _levelTargetPopup.SetGoalScoreTextValue(scoreSettings.leftOfCollected);
                            break;
                        // Any other target type sets no goal text or elements beyond what
                        // _levelTargetPopup.Setup did.
                        default:
                            break;
                    }
                    break;
                case LevelTargetPopupType.AfterLevelWin:
                case LevelTargetPopupType.AfterLevelLose:
                    string messageTextId;
                    bool isWin;
                    if (_levelTargetPopup.LevelTargetPopupType == LevelTargetPopupType.AfterLevelWin)
                    {
                        // Check connection
                        _appInject.ConnectionService.CheckConnection(() =>
                            {
                                // After a win, the arrow points at Next, and only when the
                                // tutorial commands report that this level needs an after-level
                                // arrow.
                                if (_isHardTutorialLevel && _appInject.TutorialCommands.CheckTutorialArrowAfterLevel(levelNumber))
                                {
                                    _appInject.UITutorialStartedSignal.Dispatch();
                                    _appInject.UITutorialPositioningArrowSignal.Dispatch(_levelTargetPopup.GetOpenClipLength(), _tutorailArrowPositioningType,
                                                                                         _levelTargetPopup.NextButtonRect, 25f);
                                }
                            },
                            () =>
                            {
                                // no connection
                            });

                        messageTextId = AppTexts.LevelTargetWin_Message;
                        isWin = true;
                    }
                    else
                    {
                        // A loss never shows an arrow and instead ends a hard-level UI tutorial
                        // that is still running.
                        if (_isHardTutorialLevel && _appInject.TutorialModel.IsUITutorialEnabled)
                        {
                            _appInject.UITutorialEndedSignal.Dispatch();
                        }

                        messageTextId = AppTexts.LevelTargetLose_Message;
                        isWin = false;
                    }
                    _levelTargetPopup.SetMessageText(_appInject.LocalizationService.Get(messageTextId));

                    // Unlike PreLevel, the stars come from the target's current star count rather
                    // than from the saved level record.
                    _levelTargetPopup.SetStarsActive(levelTarget.getStarsCount(), isWin);

                    TrSetting userScoreSetting = levelTarget.findSetting(TypeTrSetting.USER_SCORE);
                    // The score shown is the collected value of the target's USER_SCORE setting.
                    _levelTargetPopup.SetResultScoreValue(userScoreSetting.collected);

                    _levelTargetPopup.SetCharacterActive(_levelTargetPopup.LevelTargetPopupType);
                    break;
            }

            // The board is cleared before the connection check, so friends from an earlier show
            // are not left on screen while offline. The offline branch queues a reload.
            _levelTargetPopup.ResetAllFriends();
            _appInject.ConnectionService.CheckConnection(() =>
            {
                LevelTargetPopup_FriendsBoard();
            },
                    () =>
                    {
                        // no connection
                        NoConnectionFriendBoardHandler();
                    });

        }

        /// <summary>
        /// Both arrow helpers use the length of the close clip, unlike the open clip used in Setup.
        /// They are only pushed onto _failCallbacks and run on reconnect.
        /// </summary>
        private void SetTutorialArrowToNextButton()
        {
            _appInject.UITutorialPositioningArrowSignal.Dispatch(_levelTargetPopup.GetCloseClipLength(), _tutorailArrowPositioningType, _levelTargetPopup.NextButtonRect, 25f);
        }

        private void SetTutorialArrowToPlayButton()
        {
            _appInject.UITutorialPositioningArrowSignal.Dispatch(_levelTargetPopup.GetCloseClipLength(), _tutorailArrowPositioningType, _levelTargetPopup.PlayButtonRect, 25f);
        }

        private void LevelTargetPopup_UpdateFriendAvatars(Friend friend)
        {
            // Friends are matched by name, and an update for a friend not on the board is ignored.
            FriendsPanelItem friendItem = _levelTargetPopup.FindFriendByName(friend.Name);
            if (friendItem != null)
            {
                friendItem.SetAvatar(friend.Avatar);
            }
        }

        /// <summary>
        /// _buttonPressed blocks repeated taps while the check is in flight. It is cleared again
        /// once the get-lives popup is shown, so Play can be tapped again afterwards.
        /// </summary>
        private void LevelTargetPopup_PlayClicked()
        {
            // The click sound plays even for taps that the guard ignores.
            _appInject.SoundService.PlayClickSfx();
            if (_buttonPressed)
            {
                return;
            }
            _buttonPressed = true;
            // Check connection
            _appInject.ConnectionService.CheckConnection(() =>
                {
                    // The tutorial is ended before leaving for the game or opening the get-lives
                    // popup.
                    if (_isHardTutorialLevel && _appInject.TutorialModel.IsUITutorialEnabled)
                    {
                        _appInject.UITutorialEndedSignal.Dispatch();
                    }
                    if (_appInject.ClientService.HasLifes())
                    {
                        _appInject.StateManager.Activate(StateType.LoadingInGame);
                        _buttonPressed = false;
                    }
                    else
                    {
                        _appInject.UIService.ShowGetLivesPopup();
                        _buttonPressed = false;
                    }
                },
                () =>
                {
                    // no connection
                    _buttonPressed = false;
                    // The flag is cleared before the handler runs, so Play can be tapped again
                    // after the no-internet popup.
                    NoConnectionClickHandler();
                });
        }

        /// <summary>
        /// Next and Retry only play the click sound in this mediator.
        /// </summary>
        private void LevelTargetPopup_NextClicked()
        {
            _appInject.SoundService.PlayClickSfx();
        }

        private void LevelTargetPopup_RetryClicked()
        {
            _appInject.SoundService.PlayClickSfx();
        }

        private void LevelTargetPopup_CloseClicked()
        {
            _appInject.SoundService.PlayCloseClickSfx();
            Close();
        }

        /// <summary>
        /// Without a Lanmeza connection the panel is set up disconnected and left empty. A null or
        /// empty leaderboard keeps the board empty.
        /// </summary>
        private void LevelTargetPopup_FriendsBoard()
        {
            // The connected state decides the panel layout. The board is reset here as well,
            // because this method is also reached from replayed callbacks and from the Lanmeza
            // download signal.
            bool isConnected = _appInject.LanmezaCommands.IsLanmezaConnected();
            _levelTargetPopup.SetupFriendsScorePanel(isConnected);
            _levelTargetPopup.ResetAllFriends();
            if (!isConnected)
            {
                return;
            }

            // The leaderboard request is for the current level. The board is filled only if the
            // callback returns a non-empty list.
            _appInject.ClientService.GetFriendLeaderboard(_appInject.InGameModel.LevelNumber, friendsScores =>
            {
                if (friendsScores != null && friendsScores.Count > 0)
                {
                    _levelTargetPopup.SetFriendsLeaderboard(friendsScores);
                }
            });
        }

        private void Close()
        {
            // Only the PreLevel popup can be closed here, and other types get nothing but the
            // click sound. Even when online, the popup stays open until the Hard tutorial category
            // is complete.
            if (_levelTargetPopup.LevelTargetPopupType == LevelTargetPopupType.PreLevel)
            {
                // Check connection
                _appInject.ConnectionService.CheckConnection(() =>
                    {
                        bool isCompleted = _appInject.TutorialCommands.IsTutorialCompleteByCategory(TutorialCategoryType.Hard);
                        if (!isCompleted)
                        {
                            return;
                        }
                        _appInject.UIService.Hide(_levelTargetPopup);
                    },
                    () =>
                    {
                        // no connection
                        NoConnectionClickHandler();
                    });
            }
        }

        /// <summary>
        /// When online, this only dispatches ConnectToLanmezaSignal. When offline, it takes the
        /// same path as the other buttons.
        /// </summary>
        private void LevelTargetPopup_ConnectClicked()
        {
            _appInject.SoundService.PlayClickSfx();
            // Check connection
            _appInject.ConnectionService.CheckConnection(() =>
                {
                    _appInject.ConnectToLanmezaSignal.Dispatch();
                },
                () =>
                {
                    // no connection
                    NoConnectionClickHandler();
                });
        }

        private void NoConnectionClickHandler()
        {
            // The arrow is hidden and queued for re-showing only if it is visible now. Play is
            // used for PreLevel and Next for AfterLevelWin, and AfterLevelLose queues nothing. The
            // no-internet popup is shown in every case.
            if (_appInject.UITutorialService.IsUITutorialArrowVisible())
            {
                _appInject.UITutorialHideArrowSignal.Dispatch();

                // Save tutorialArrow callback
                if (_levelTargetPopup.LevelTargetPopupType == LevelTargetPopupType.PreLevel)
                {
                    _failCallbacks.Push(SetTutorialArrowToPlayButton);
                }
                else if (_levelTargetPopup.LevelTargetPopupType == LevelTargetPopupType.AfterLevelWin)
                {
                    _failCallbacks.Push(SetTutorialArrowToNextButton);
                }
                
            }
            _appInject.UIService.ShowNoInternetConnectionPopup();
        }

        private void NoConnectionFriendBoardHandler()
        {
            // The board reload is always pushed first. Any arrow callback pushed after it is
            // therefore popped, and so shown again, before the board reloads.
            _failCallbacks.Push(LevelTargetPopup_FriendsBoard);
            int levelNumber = _appInject.InGameModel.LevelNumber;

            if (_levelTargetPopup.LevelTargetPopupType == LevelTargetPopupType.PreLevel)
            {
                // These conditions match the ones Setup uses to show the arrow, so an arrow is
                // queued only where Setup would have shown one.
                if (_isHardTutorialLevel && !_appInject.TutorialCommands.HasTutorialCompleted(levelNumber))
                {
                    _appInject.UITutorialHideArrowSignal.Dispatch();

                    // Save tutorialArrow callback
                    _failCallbacks.Push(SetTutorialArrowToPlayButton);
                }
            }
            else if (_levelTargetPopup.LevelTargetPopupType == LevelTargetPopupType.AfterLevelWin)
            {
                if (_isHardTutorialLevel && _appInject.TutorialCommands.CheckTutorialArrowAfterLevel(levelNumber))
                {
                    _appInject.UITutorialHideArrowSignal.Dispatch();

                    // Save tutorialArrow callback
                    _failCallbacks.Push(SetTutorialArrowToNextButton);
                }
            }

            _appInject.UIService.ShowNoInternetConnectionPopup();
        }

        private void LevelTargetPopup_LanmezaDownloadDataCompleted()
        {
            // The signal stays subscribed for the mediator's whole active life, so this check
            // skips the work while the component is not both active and enabled.
            if (!isActiveAndEnabled)
            {
                return;
            }

            _levelTargetPopup.ResetAllFriends();

            _appInject.ConnectionService.CheckConnection(() =>
            {
                LevelTargetPopup_FriendsBoard();
            },
            () =>
            {
                // no connection
                NoConnectionFriendBoardHandler();
            });
        }
    }
}
