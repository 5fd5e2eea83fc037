/*
 * Drives the in-level tutorial UI from game and app signals. Setup caches the in-game window,
 * tutorial popup and settings panel, subscribes the handlers, and looks up the tutorial level for
 * the current level number. Clear undoes those subscriptions, so Setup must run before any signal
 * arrives. A tutorial starts on turn 1 of a level whose tutorial is not yet completed. Each step
 * start sets up the popup text, cat character, masker and arrow. Steps advance through
 * GameController.ChangeTutorialStep, triggered by the Next button, BACKLIGHT steps and powerup
 * signals, and tutorial end marks the level completed and restores the UI.
 */
using m3core.v3.game.cmp;
using m3core.v3.type;
using Modules.App.Data.Powerups;
using Modules.App.Data.Tutorial;
using Modules.App.Helpers;
using Modules.App.Services.Analytics;
using Modules.App.Services.Base;
using Modules.App.Services.Const;
using Modules.App.View.UI.Panels;
using Modules.App.View.UI.Panels.PopupsPanels.Tutorial;
using Modules.App.View.UI.Popups;
using Modules.App.View.UI.Windows;
using Modules.Game.Core.Context.Scope.Signals;
using UnityEngine;

namespace Modules.App.Services.Tutorial
{
    public class GameTutorialService : ServiceBase
    {
        private EventSignalScope _gameEventScope;
        private InGameWindow _inGameWindow;
        private TutorialPopup _tutorialPopup;
        /// <summary>
        /// Stays null when the tutorial model has no entry for this level; the powerup activation
        /// handler checks for that before using it.
        /// </summary>
        private TutorialLevel _tutorialLevel;
        private SettingsPanel _settingsPanel;

        public GameTutorialService() { }

        /// <summary>
        /// Reads UIService and GameController directly, so both must already exist; the tutorial
        /// level is looked up once here, so a different level needs another Setup.
        /// </summary>
        public void Setup()
        {
            _inGameWindow = _appInject.UIService.InGameWindow;
            _tutorialPopup = _appInject.UIService.TutorialPopup;
            _tutorialPopup.NextButtonClicked += TutorialPopup_NextClicked;
            _settingsPanel = _inGameWindow.SettingsPanel;
            _gameEventScope = _appInject.GameController.GameEventScope;
            _gameEventScope.TutorialStartedSignal.AddListener(Game_TutorialStarted);
            _gameEventScope.TutorialEndedSignal.AddListener(Game_TutorialEnded);
            _gameEventScope.TutorialStepStartedSignal.AddListener(Game_TutorialStepStarted);
            _gameEventScope.TutorialStepEndedSignal.AddListener(Game_TutorialStepEnded);
            _gameEventScope.PlayerTurnStartedSignal.AddListener(Game_PlayerTurnStarted);
            _gameEventScope.PowerUpActivationSuccessSignal.AddListener(Game_PowerUpActivationSuccess);
            _gameEventScope.PowerUpDeactivationSuccessSignal.AddListener(Game_PowerUpDeactivationSuccess);
            _appInject.CharacterPowerUpAnimationStartedSignal.AddListener(App_CharacterPowerUpAnimationStarted);

            _tutorialLevel = _appInject.TutorialModel.GetTutorialLevel(_appInject.InGameModel.LevelNumber);
        }

        /// <summary>
        /// Removes the same listeners Setup added, through the cached event scope, which is why the
        /// scope is nulled only after every removal from it.
        /// </summary>
        public void Clear()
        {
            _gameEventScope.TutorialStartedSignal.RemoveListener(Game_TutorialStarted);
            _gameEventScope.TutorialEndedSignal.RemoveListener(Game_TutorialEnded);
            _gameEventScope.TutorialStepStartedSignal.RemoveListener(Game_TutorialStepStarted);
            _gameEventScope.TutorialStepEndedSignal.RemoveListener(Game_TutorialStepEnded);
            _gameEventScope.PlayerTurnStartedSignal.RemoveListener(Game_PlayerTurnStarted);
            _gameEventScope.PowerUpActivationSuccessSignal.RemoveListener(Game_PowerUpActivationSuccess);
            _gameEventScope.PowerUpDeactivationSuccessSignal.RemoveListener(Game_PowerUpDeactivationSuccess);
            _gameEventScope = null;
            _appInject.CharacterPowerUpAnimationStartedSignal.RemoveListener(App_CharacterPowerUpAnimationStarted);
            _settingsPanel = null;
            _tutorialPopup.NextButtonClicked -= TutorialPopup_NextClicked;
            _tutorialPopup = null;
            _inGameWindow = null;
            _tutorialLevel = null;
        }

        /// <summary>
        /// The settings close button stays disabled until Game_TutorialEnded re-enables it; the
        /// enabled flag is also read by UITutorialService when a UI tutorial ends.
        /// </summary>
        private void Game_TutorialStarted(int turnNumber)
        {
            _appInject.TutorialModel.IsGameTutorialEnabled = true;
            _settingsPanel.SetCloseButtonInteractale(false);
            _appInject.UIService.Show(_tutorialPopup);
        }

        /// <summary>
        /// The Next button is only made active on HINT steps that have a message, so this advances
        /// those steps.
        /// </summary>
        private void TutorialPopup_NextClicked()
        {
            _appInject.GameController.ChangeTutorialStep();
        }

        /// <summary>
        /// Undoes everything the step handlers may have changed: masker off, cat shown, powerup
        /// highlight cleared, powerup raycasts re-enabled and arrow hidden.
        /// </summary>
        private void Game_TutorialEnded(int turnNumber)
        {
            _appInject.TutorialModel.IsGameTutorialEnabled = false;
            _appInject.TutorialCommands.SetTutorialCompleted(_appInject.InGameModel.LevelNumber);
            _appInject.TutorialModel.TypeTutorial = TypeTutorial.NO_TYPE;
            _appInject.UIService.Hide(_tutorialPopup);
            _inGameWindow.ShowMasker(false);
            _appInject.CatCharacterController.gameObject.SetActive(true);
            _inGameWindow.HighligthPowerupItem(PowerUpType.None);
            _inGameWindow.SetEnableRaycastForPowerups(true);
            _tutorialPopup.SetArrowActive(false);
            _settingsPanel.SetCloseButtonInteractale(true);
        }

        private void Game_TutorialStepStarted(int turnNumber, SGTutorial tutorialStep, bool isFirstTutorialStep)
        {
            var levelNumber = _appInject.InGameModel.LevelNumber;
            _inGameWindow.ShowMasker(true);
            var tutorialType = tutorialStep.type;
            _appInject.TutorialModel.TypeTutorial = tutorialType;
            // Step numbers are zero-based in SGTutorial but logged one-based, so numberStep 0 logs
            // 1.
            _appInject.AnalyticsService.LogDDNATutorialEvents("tutorialStep", tutorialStep.numberStep + 1);
            if (levelNumber == 1 && tutorialStep.numberStep == 0)
            {
                _appInject.AnalyticsService.LogDDNALoadStartedEvent(LoadingStepType.FirstTutorialStep, null);
            }
            // The key is built from the level number and the one-based step, e.g. level 3,
            // numberStep 0 gives the arguments 3 and 1.
            var tutorialKey = string.Format(AppTexts.Tutorial_KeyTemplate, levelNumber, tutorialStep.numberStep + 1);
            var tutorialMessage = _appInject.LocalizationService.Get(tutorialKey);
            // The localization result "NO_TEXT" is treated as "this step has no message": then the
            // dialog is hidden and the cat character shown instead, otherwise the dialog replaces
            // the cat.
            if (tutorialMessage != "NO_TEXT")
            {
                _tutorialPopup.SetDialogActive(true);
                _appInject.CatCharacterController.gameObject.SetActive(false);
                _tutorialPopup.SetMessage(tutorialMessage);
                _tutorialPopup.SetNextButtonActive(tutorialType == TypeTutorial.HINT);
            }
            else
            {
                _tutorialPopup.SetDialogActive(false);
                _appInject.CatCharacterController.gameObject.SetActive(true);
                _tutorialPopup.SetMessage(string.Empty);
                _tutorialPopup.SetNextButtonActive(false);
            }
            var activePowerupType = DomainTypeConverter.GetPowerupType(tutorialStep.activePowerUp);
            HandleTutorialStepStart(tutorialType, activePowerupType);
        }

        /// <summary>
        /// Picks the masker type for the step and positions the arrow or highlight; the type falls
        /// back to Default for step types not listed, such as POWER_UP_ACTION.
        /// </summary>
        private void HandleTutorialStepStart(TypeTutorial tutorialType, PowerUpType activePowerupType)
        {
            MaskerType maskerType = MaskerType.Default;
            switch (tutorialType)
            {
                case TypeTutorial.BACKLIGHT:
                    {
                        // BACKLIGHT steps advance immediately and return before SetMaskerType, so
                        // the masker keeps whatever type it had.
                        _appInject.GameController.ChangeTutorialStep();
                    }
                    return;
                case TypeTutorial.MATCH_SET:
                    {
                        maskerType = MaskerType.Highlight;
                    }
                    break;
                case TypeTutorial.HINT:
                    {
                        var arrowTarget = _tutorialPopup.NextButtonRectTransform;
                        // The arrow is placed by a coroutine on the app context, to the right of
                        // the Next button with 35 units of spacing.
                        _appContext.StartCoroutine(_tutorialPopup.DelayedPositioningArrow(ArrowPositioningType.OnTheRight, arrowTarget, spacing :35f));
                    }
                    break;
                case TypeTutorial.POWER_UP_BUY:
                    {
                        var arrowTarget = _inGameWindow.PowerupPanel.GetPowerupItemRect(activePowerupType);
                        // For powerup steps the arrow points at the active powerup item from
                        // above, 25 units away.
                        _appContext.StartCoroutine(_tutorialPopup.DelayedPositioningArrow(ArrowPositioningType.OnTheTop, arrowTarget, spacing: 25f));
                        _inGameWindow.HighligthPowerupItem(activePowerupType);
                    }
                    break;
                case TypeTutorial.POWER_UP_ENABLE:
                    {
                        var arrowTarget = _inGameWindow.PowerupPanel.GetPowerupItemRect(activePowerupType);
                        _appContext.StartCoroutine(_tutorialPopup.DelayedPositioningArrow(ArrowPositioningType.OnTheTop, arrowTarget, spacing: 25f));
                        _inGameWindow.HighligthPowerupItem(activePowerupType);
                    }
                    break;
                case TypeTutorial.POWER_UP_SET:
                    {
                        _inGameWindow.HighligthPowerupItem(activePowerupType);
                        // The highlighted item stops receiving raycasts during this step;
                        // Game_TutorialEnded turns raycasts back on for all powerups.
                        _inGameWindow.SetPowerupItemEnableRaycast(activePowerupType, false);
                        // Remove3Area3x3 and Shuffle use the GameField masker, every other powerup
                        // uses Highlight.
                        if (activePowerupType == PowerUpType.Remove3Area3x3 || activePowerupType == PowerUpType.Shuffle)
                        {
                            maskerType = MaskerType.GameField;
                        }
                        else
                        {
                            maskerType = MaskerType.Highlight;
                        }
                    }
                    break;
                default:
                    break;
            }
            _inGameWindow.SetMaskerType(maskerType);
        }

        /// <summary>
        /// Every step end shows the cat and hides the arrow; only MATCH_SET and POWER_UP_ACTION
        /// steps also drop the masker and dialog.
        /// </summary>
        private void Game_TutorialStepEnded(int turnNumber, SGTutorial tutorialStep, bool isLastTutorialStep)
        {
            _appInject.CatCharacterController.gameObject.SetActive(true);
            var tutorialType = tutorialStep.type;
            switch (tutorialType)
            {
                case TypeTutorial.MATCH_SET:
                case TypeTutorial.POWER_UP_ACTION:
                    {
                        _inGameWindow.ShowMasker(false);
                        _tutorialPopup.SetDialogActive(false);
                    }
                    break;
            }
            _tutorialPopup.SetArrowActive(false);
        }

        private void Game_PlayerTurnStarted(int turnNumber, bool isTutorial)
        {
            // Starts at step 0 only on turn 1 and only while the level's tutorial is not recorded
            // as completed, so replaying a finished level skips it.
            if (!_appInject.TutorialCommands.HasTutorialCompleted(_appInject.InGameModel.LevelNumber) && turnNumber == 1)
            {
                _appInject.GameController.StartTutorial(0);
            }
        }

        private void Game_PowerUpActivationSuccess(TypePower typePower, bool isActivated, bool needValidate)
        {
            // Only powerup tutorial levels react; the cast below relies on Powerup-type levels
            // being TutorialPowerupLevel.
            if (_tutorialLevel == null || _tutorialLevel.Type != TutorialLevelType.Powerup)
            {
                return;
            }
            // Advances only when the activated power matches the level's tutorial powerup and the
            // signal reports it as activated.
            if (typePower == DomainTypeConverter.GetPowerupType(((TutorialPowerupLevel)_tutorialLevel).PowerUpType))
            {
                if (isActivated)
                {
                    _appInject.GameController.ChangeTutorialStep();
                }
            }
        }

        /// <summary>
        /// Advances on every powerup deactivation, without checking the power type or whether a
        /// tutorial is running.
        /// </summary>
        private void Game_PowerUpDeactivationSuccess(TypePower typePower)
        {
            _appInject.GameController.ChangeTutorialStep();
        }

        /// <summary>
        /// While the character's powerup animation plays, the masker and dialog are hidden so the
        /// cat is visible.
        /// </summary>
        private void App_CharacterPowerUpAnimationStarted()
        {
            _appInject.CatCharacterController.gameObject.SetActive(true);
            _inGameWindow.ShowMasker(false);
            _tutorialPopup.SetDialogActive(false);
        }
    }
}
