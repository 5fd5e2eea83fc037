/*
 * Watches for player idleness and then requests match or tutorial hints at spaced intervals. Each
 * tick, and only while the player has control, it picks the inactivity delay from the tutorial or
 * normal hint settings and checks the time since the last activity. When the player is idle, it
 * refreshes the model's hint-need flags and dispatches a hint signal if the need flag is set and
 * the hint interval has passed. All timing uses HeartbeatService.Time.
 */
#region Usings

using m3core.v3.cmp;
using m3core.v3.game.cmp;
using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Task.Base;
using Modules.Game.Core.Controller.Task.Base.Types;
using Modules.Game.Core.Data.Objects.Settings;
using Modules.Game.Core.Data.Types.Enum.Game;
using Modules.Game.Core.Data.Types.Enum.Input;
using Modules.Game.Core.Service.Heartbeat;

#endregion

// ReSharper disable All


namespace Modules.Game.Core.Controller.Task.Impl.Gameplay.Player.Activity
{
    public class WatchPlayerActivityTask : GameTask
    {
        #region Constructors

        public WatchPlayerActivityTask(GameContext gameContext) : base(gameContext)
        {
        }

        #endregion

        #region GameTask implementation

        protected override void TickEnter(float deltaTime)
        {
            var isPlayerControl = _gameStateModel.Control == GameControlType.Player;
            if (isPlayerControl)
            {
                var isTutorial = _tutorialModel.IsTutorialMode;

                var hintsSettings = _gameSettingsModel.HintsSettings;
                var tutorialHintsSettings = _gameSettingsModel.TutorialHintsSettings;

                // Tutorial mode uses the tutorial hint settings for both the idle delay and the
                // hint interval; otherwise the normal hint settings apply.
                var lastActivityDelay = isTutorial ? tutorialHintsSettings.LastActivityDelay : hintsSettings.LastActivityDelay;

                var isInactivityComplete = WatchInactivity(lastActivityDelay);

                if (isInactivityComplete)
                {
                    // The need flags are refreshed on every idle tick, so they follow changes in
                    // the tutorial step or the input type.
                    CheckHintsPossibility();

                    if (!isTutorial)
                    {
                        // The first hint, with a count of zero, goes out as soon as inactivity is
                        // reached. Later hints wait for IntervalTime to pass after the last hint
                        // ended.
                        var isMatchesTimeComplete = WatchHintsTime(_hintModel.MatchHintsCount, _hintModel.LastMatchHintsEndTime,
                            hintsSettings.IntervalTime);

                        if (_hintModel.NeedMatchHints)
                        {
                            if (isMatchesTimeComplete)
                            {
                                var matches = _handlingModel.HandlingPossibleMatches;
                                _handleMatchHintSignal.Dispatch(matches);
                            }
                        }
                    }
                    else
                    {
                        var isTutorialTimeComplete = WatchHintsTime(_hintModel.TutorialHintsCount, _hintModel.LastTutorialHintsEndTime,
                            tutorialHintsSettings.IntervalTime);

                        if (_hintModel.NeedTutorialHints)
                        {
                            if (isTutorialTimeComplete)
                            {
                                var tutorialStep = _tutorialModel.TutorialStep;
                                _handleTutorialHintSignal.Dispatch(tutorialStep);
                            }
                        }
                    }
                }
            }

            base.TickEnter(deltaTime);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Returns true once the idle delay is reached, and keeps returning true while the model's
        /// inactivity flag stays set. The inactivity signal fires only on the tick that sets the
        /// flag: with LastActivityTime 10, a delay of 5 and Time 15.2, the 5.2 seconds elapsed trip
        /// it.
        /// </summary>
        private bool WatchInactivity(float lastActivityDelay)
        {
            var watchingComplete = false;

            if (!_playerActivityModel.IsInactivityOccurred)
            {
                var currentInactivityDelay = HeartbeatService.Time - _playerActivityModel.LastActivityTime;

                if (currentInactivityDelay >= lastActivityDelay)
                {
                    _playerActivityModel.IsInactivityOccurred = true;
                    _playerInactivityOccurredSignal.Dispatch(lastActivityDelay);

                    watchingComplete = true;
                }
            }
            else
            {
                watchingComplete = true;
            }

            return watchingComplete;
        }

        /// <summary>
        /// With hintsCount 2, lastHintsTime 20, an interval of 4 and Time 23.5, only 3.5 seconds
        /// have passed, so this returns false until Time reaches 24.
        /// </summary>
        private bool WatchHintsTime(int hintsCount, float lastHintsTime, float intervalTime)
        {
            var isFirstHints = hintsCount == 0;
            var isHintsTimeComplete = false;

            if (isFirstHints)
            {
                isHintsTimeComplete = true;
            }
            else
            {
                var currentInactivityTime = HeartbeatService.Time - lastHintsTime;
                if (currentInactivityTime >= intervalTime)
                {
                    isHintsTimeComplete = true;
                }
            }

            return isHintsTimeComplete;
        }

        /// <summary>
        /// Tutorial and normal play are exclusive: in tutorial mode match hints are always off, and
        /// outside it tutorial hints are off. Each flag also requires its settings' IsEnabled.
        /// </summary>
        private void CheckHintsPossibility()
        {
            var needMatchHints = false;
            var needTutorialHints = false;

            var isTutorial = _tutorialModel.IsTutorialMode;

            if (isTutorial)
            {
                var tutorialStep = _tutorialModel.TutorialStep;
                var typeTutorial = tutorialStep.type;

                // Tutorial step types other than MATCH_SET and POWER_UP_SET leave tutorial hints
                // off.
                switch (typeTutorial)
                {
                    case m3core.v3.type.TypeTutorial.MATCH_SET:
                        needTutorialHints = true;
                        break;

                    case m3core.v3.type.TypeTutorial.POWER_UP_SET:
                        var typePowerUp = tutorialStep.activePowerUp;
                        var isCorrectTutorialPowerUp = typePowerUp == m3core.v3.type.TypePower.POWER_UP_REMOVE_ONE ||
                                                       typePowerUp == m3core.v3.type.TypePower.POWER_UP_LINE ||
                                                       typePowerUp == m3core.v3.type.TypePower.POWER_UP_SWAP;

                        // A power-up tutorial hint needs an active power-up of one of the three
                        // listed types and an input selection that is not yet validated.
                        needTutorialHints = _powerUpModel.HasActivePowerUp && isCorrectTutorialPowerUp && !_inputSelectionModel.IsValidated;

                        break;
                }
            }
            else
            {
                var interactionType = _coreProviderService.GetCoreInputType();
                // Outside tutorials, match hints apply only when the core's input type is Swap.
                needMatchHints = interactionType == CoreInputType.Swap;
            }


            var hintsSettings = _gameSettingsModel.HintsSettings;
            _hintModel.NeedMatchHints = hintsSettings.IsEnabled && needMatchHints;

            var tutorialHintsSettings = _gameSettingsModel.TutorialHintsSettings;
            _hintModel.NeedTutorialHints = tutorialHintsSettings.IsEnabled && needTutorialHints;
        }

        #endregion
    }
}
