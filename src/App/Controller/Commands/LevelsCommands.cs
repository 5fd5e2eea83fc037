/*
 * Builds the in-memory level, journey, tutorial and reward data from static location config and
 * locally stored results, and records each level's outcome. A win, loss or no-more-moves call
 * updates the level's LevelResult counters, publishes it to InGameModel, logs an analytics event,
 * sends it to the server and writes it to the local SQL store. Server replies go through
 * OnLevelResultChanged, which replaces the local counters with server statistics for the level in
 * InGameModel.LevelNumber. LoadLevelsStatic has to run before the other calls, because they look
 * levels up in LevelModel.
 */
using System.Collections.Generic;
using Common.Utils;
using Modules.App.Controller.Commands.Base;
using Modules.App.Data.Journeys;
using Modules.App.Data.Levels;
using Modules.App.Data.Resources;
using Modules.App.Data.Rewards;
using Modules.App.Data.Tutorial;
using Modules.App.Data.Users;
using Modules.App.Models;
using Modules.App.Services.Network.Data;
using Modules.App.Services.SQLite.Wrap;

#pragma warning disable 0168

namespace Modules.App.Controller.Commands
{
    /// <summary>
    /// Level commands that reach every model and service through the injected _appInject container
    /// from CommandsBase.
    /// </summary>
    public class LevelsCommands : CommandsBase
    {
        public LevelsCommands()
        {       
            
        }

        /// <summary>
        /// Passes the lookup straight to LevelModel, so a number it does not know gives whatever
        /// LevelModel returns for it.
        /// </summary>
        public Level GetLevel(int numberLevel)
        {
            return _appInject.LevelModel.GetLevel(numberLevel);
        }

        /// <summary>
        /// A missing level, or a level whose Scores is 0, counts as not complete even if
        /// IsCompleted is set; otherwise the level's own flag decides.
        /// </summary>
        public bool IsLevelComplete(int numberLevel)
        {
            var level = GetLevel(numberLevel);

            if (level == null || level.Scores == 0)
                return false;
            else
                return level.IsCompleted;
        }

        /// <summary>
        /// Passes the begin and end bounds to LevelModel unchanged; how they are read is up to
        /// LevelModel.
        /// </summary>
        public List<Level> GetLevels(int begin, int end)
        {
            return _appInject.LevelModel.GetLevels(begin, end);
        }

        /// <summary>
        /// Handles running out of moves: it counts one play and one loss, then reports the failure
        /// through LevelLoseRecords.
        /// </summary>
        public void NoMoreMovesLevel(int numberLevel)
        {
            var level = _appInject.LevelModel.GetLevel(numberLevel);

            // A level that was never played has no Result yet, so one is created before the
            // counters are incremented.
            level.Result = level.Result ?? new LevelResult();

            if (level.Result != null)
            {
                level.Result.PlayedTimes++;
                level.Result.NumberOfLose++;
            }

            // InGameModel gets the result before the server call, and the server callback replaces
            // its counters with server statistics.
            _appInject.InGameModel.LevelResult = level.Result;
            _appInject.AnalyticsService.LogDDNAMissionsEvents("missionFailed", numberLevel);
            _appInject.ServerCommands.LevelLoseRecords(level, OnLevelResultChanged, null);
            _appInject.SQLGameService.SetLevelResult(level);
        }

        /// <summary>
        /// Same bookkeeping as NoMoreMovesLevel and the same "missionFailed" event, but the server
        /// is told through LevelLeavedRecords instead of LevelLoseRecords.
        /// </summary>
        public void LoseLevel(int numberLevel)
        {
            var level = _appInject.LevelModel.GetLevel(numberLevel);

            level.Result = level.Result ?? new LevelResult();

            if (level.Result != null)
            {
                level.Result.PlayedTimes++;
                level.Result.NumberOfLose++;
            }

            _appInject.InGameModel.LevelResult = level.Result;
            _appInject.AnalyticsService.LogDDNAMissionsEvents("missionFailed", numberLevel);
            _appInject.ServerCommands.LevelLeavedRecords(level, OnLevelResultChanged, null);
            _appInject.SQLGameService.SetLevelResult(level);
        }

        /// <summary>
        /// Gives 0 for a level with no stored result instead of failing on the null Result.
        /// </summary>
        public int GetScoreByLevel(int numberLevel)
        {
            var level = _appInject.LevelModel.GetLevel(numberLevel);

            return level.Result == null ? 0 : level.Result.Scores;
        }

        /// <summary>
        /// Records a win: it keeps the best score, counts the win, unlocks the next level when this
        /// was the frontier level, then syncs, logs and saves the result and the player.
        /// </summary>
        public void CompleteLevel(int numberLevel, int highScore, int amountStars)
        {
            var level = _appInject.LevelModel.GetLevel(numberLevel);
            var player = _appInject.PlayerModel.CurrentPlayer;

            level.Result = level.Result ?? new LevelResult();
            // Score and stars are replaced only on a strict improvement over the level's Scores,
            // so an equal score does not set IsNewRecord.
            if (level.Scores < highScore)
            {
                level.Result.Scores = highScore;
                level.Result.AmountStars = amountStars;
                level.Result.IsNewRecord = true;
            }

            // Always set above, so the counters are kept on every win.
            if (level.Result != null)
            {
                // Only a full three-star result adds to the three-star count; wins and plays go up
                // on every completion.
                if (amountStars == 3)
                    level.Result.NumberOfWinsWith3Stars++;

                level.Result.NumberOfWins++;
                level.Result.PlayedTimes++;
            }

            // Unlocking moves only one step and only from the frontier. Example: LastUnlockedLevel
            // 5 and numberLevel 5 gives 6, and level 6 becomes active. Replaying level 3 changes
            // nothing.
            if (player.LastUnlockedLevel == numberLevel)
            {
                player.LastUnlockedLevel++;
                _appInject.LevelModel.SetActiveLevel(player.LastUnlockedLevel);
            }

            // Called after the counters are updated, because SendLevelWin reads NumberOfWins to
            // decide whether to log the first completion.
            SendLevelWin(level);

            _appInject.InGameModel.LevelResult = level.Result;
            _appInject.AnalyticsService.LogDDNAMissionsEvents("missionCompleted", numberLevel);
            _appInject.SQLGameService.SetLevelResult(level);
            _appInject.PlayerCommands.SaveLocalPlayer(true);
        }

        /// <summary>
        /// Logs the Adjust "level completed" event on the first win. Offline it uses the local win
        /// count at once. Online it waits for the server callback.
        /// </summary>
        private void SendLevelWin(Level level)
        {
            if (!_appInject.LanmezaCommands.HasInternet())
            {
                if (level.Result.NumberOfWins == 1)
                {
                    _appInject.AnalyticsService.LogAdjustLevelCompleted(level.Number);
                }

                return;
            }

            // In the callback OnLevelResultChanged runs first, so the NumberOfWins == 1 check uses
            // the server's win count, not the local one.
            _appInject.ServerCommands.LevelWinRecords(level, (levelResults) =>
            {
                OnLevelResultChanged(levelResults);
                if (level.Result.NumberOfWins == 1)
                {
                    _appInject.AnalyticsService.LogAdjustLevelCompleted(level.Number);
                }
            }, null);
        }

        /// <summary>
        /// Copies server statistics into the local result of the level in InGameModel.LevelNumber.
        /// A null array leaves everything unchanged.
        /// </summary>
        private void OnLevelResultChanged(LevelItem[] levelsResults)
        {
            if (levelsResults != null)
            {
                // The target comes from InGameModel.LevelNumber, not from the level that made the
                // request.
                var completeLevel = _appInject.LevelModel.GetLevel(_appInject.InGameModel.LevelNumber);
                var levelResult = completeLevel.Result;
                var length = levelsResults.Length;
                var playedTimes = 0;
                var numberOfWins = 0;
                var numberOfLose = 0;
                var numberOfWinsWith3Stars = 0;

                for (int i = 0; i < length; i++)
                {
                    var result = levelsResults[i];

                    // Server entries are matched on ConfigNumber, and only the first matching
                    // entry is used.
                    if (completeLevel.ConfigNumber != result.level_id)
                        continue;

                    if (result.statistics != null)
                    {
                        playedTimes = result.statistics.total_count;
                        numberOfWins = result.statistics.win_count;
                        numberOfLose = result.statistics.lose_count;
                        numberOfWinsWith3Stars = result.statistics.three_stars_count;
                    }
                    break;
                }
                // If nothing matches, or the match has no statistics, all four counters are set to
                // 0.
                levelResult.NumberOfWins = numberOfWins;
                levelResult.PlayedTimes = playedTimes;
                levelResult.NumberOfLose = numberOfLose;
                levelResult.NumberOfWinsWith3Stars = numberOfWinsWith3Stars;
                DebugUtils.Log($"Level Statistics: PlayedTimes = {playedTimes}, NumberOfWins = {numberOfWins}, NumberOfLose = {numberOfLose}, NumberOfWinsWith3Stars = {numberOfWinsWith3Stars}", DebugGroup.Other);
            }
        }

        /// <summary>
        /// Rebuilds journeys, tutorial levels and levels from static locations, then attaches saved
        /// local results to the levels that have them.
        /// </summary>
        public void LoadLevelsStatic()
        {
            var journies = _appInject.StaticModel.Locations;
            JourneyModel journeyModel = _appInject.JourneyModel;
            TutorialModel tutorialModel = _appInject.TutorialModel;
            LevelModel levelModel = _appInject.LevelModel;
            var localLevels = _appInject.SQLGameService.GetAllLevelResults();
            var levelsList = new List<Level>();
            var tutorialsList = new List<TutorialLevel>();
            var journeyList = new List<Journey>();
            
            // Each journey adds its levels and tutorials to the shared lists, so level order
            // follows journey order and then level order within a journey.
            for (int i = 0; i < journies.Length; i++)
            {
                journeyList.Add(AddLevelDescriptionToJourney(journies[i], levelsList, tutorialsList));
            }

            journeyModel.Journeys = journeyList;
            tutorialModel.TutorialLevels = tutorialsList.ToArray();
            
            // Matching is a nested scan, levels times saved rows, and the first row with the same
            // Number wins. Levels with no row keep a null Result.
            if (localLevels.Count != 0)
            {
                for (int i = 0; i < levelsList.Count; i++) 
                {
                    var level = levelsList[i];
                    for (int j = 0; j < localLevels.Count; j++)
                    {
                        var local = localLevels[j];
                        if (level.Number == local.levelId)
                        {
                            var levelResult = new LevelResult();
                            levelResult.AmountStars = local.amountStarts;
                            levelResult.Scores = local.hightScore;
                            levelResult.PlayedTimes = local.playedTimes;
                            levelResult.NumberOfWins = local.numberOfWins;
                            levelResult.NumberOfWinsWith3Stars = local.numberOfWinsWith3Stars;
                            levelResult.NumberOfLose = local.numberOfLose;
                            // Completion is taken from the saved high score, so a row with
                            // hightScore 0 loads as not completed even if it has wins.
                            levelResult.IsCompleted = local.hightScore > 0;
                            level.Result = levelResult;
                            break;
                        }
                    }
                }
            }

            levelModel.Levels = levelsList.ToArray();
        }

        /// <summary>
        /// Turns one static journey into a Journey and adds one new Level, plus any tutorial, to
        /// the caller's lists for each of its level entries.
        /// </summary>
        private Journey AddLevelDescriptionToJourney(JourneyStatic journeyStatic, List<Level> levels, List<TutorialLevel> tutorials)
        {
            var journey = new Journey();
            journey.Number = journeyStatic.id;
            journey.Levels = new LevelDescription[journeyStatic.levels.Length];
            
            for (int j = 0; j < journey.Levels.Length; j++)
            {
                var levelStatic = journeyStatic.levels[j];
                // Number and ConfigNumber both take the static id, so server matching by
                // ConfigNumber and local matching by Number use the same value.
                journey.Levels[j] = new LevelDescription
                {
                    Number = levelStatic.id, 
                    ConfigNumber = levelStatic.id,
                };
                var level = new Level();
                level.Description = journey.Levels[j];
                levels.Add(level);
                var tutorialLevel = CreateTutorialConfig(levelStatic);
                if(null != tutorialLevel) tutorials.Add(tutorialLevel);
            }

            return journey;
        }

        /// <summary>
        /// Returns null when the level has no tutorial. Otherwise the tutorial's
        /// reward_perma_powerup_id picks a power-up or a general tutorial, and either way a Reward
        /// is added to RewardModel.
        /// </summary>
        private TutorialLevel CreateTutorialConfig(LevelItemStatic levelStatic)
        {
            if (null == levelStatic.tutorial) return null;
            TutorialItemStatic tutorial = levelStatic.tutorial;
            TutorialLevel tutorialLevel = null;
            //create permanent powerup tutorial config
            if (0 != tutorial.reward_perma_powerup_id)
            {
                // A nonzero power-up id makes a power-up tutorial. The category is Soft only when
                // type equals TutorialTypeSoft; any other type is Hard.
                var powerupLevel = new TutorialPowerupLevel {
                    Id = tutorial.id,
                    Number = levelStatic.id,
                    Type = TutorialLevelType.Powerup,
                    CategoryType = (ConstantStatic.TutorialTypeSoft == tutorial.type) ? TutorialCategoryType.Soft : TutorialCategoryType.Hard,
                    PowerUpType = _appInject.ServerCommands.GetPowerUpTypeById(tutorial.reward_perma_powerup_id),
                    FreeAmount = tutorial.reward_perma_powerup_count
                };

                var reward = new Reward
                {
                    Resource = new VirtualResource
                    {
                        Type = _appInject.ServerCommands.GetResoursePowerUpTypeById(tutorial.reward_perma_powerup_id),
                        Amount = tutorial.reward_perma_powerup_count
                    },
                    RewardForAction = RewardForActionType.PowerUpInSoftTutorial,
                    Tag = tutorial.reward_tag,
                    Description = tutorial.reward_description,
                    Title = tutorial.reward_title,
                };
                // The power-up reward goes only into the global rewards list and is not attached
                // to the tutorial level.
                _appInject.RewardModel.RewardsList.Add(reward);
                
                tutorialLevel = powerupLevel;
            }
            else
            {
                // With no power-up id the tutorial is General and its reward is coins equal to
                // reward_gold.
                tutorialLevel = new TutorialLevel 
                {
                    Id = tutorial.id,
                    Number = levelStatic.id,
                    Type = TutorialLevelType.General,
                    CategoryType = (ConstantStatic.TutorialTypeSoft == tutorial.type) ? TutorialCategoryType.Soft : TutorialCategoryType.Hard
                };

                var reward = new Reward
                {
                    Resource = new VirtualResource
                    {
                        Type = VirtualResourceType.Coins,
                        Amount = tutorial.reward_gold
                    },
                    RewardForAction = RewardForActionType.CompletedHardTutorial,
                    Tag = tutorial.reward_tag,
                    Description = tutorial.reward_description,
                    Title = tutorial.reward_title,
                };
                // The coin reward is attached to the tutorial only when reward_gold is positive.
                // Example: reward_gold 0 leaves Reward unset.
                if(reward.Resource.Amount > 0)
                {                    
                    tutorialLevel.Reward = reward;
                }
                // The coin reward is added to RewardsList even when its amount is 0.
                _appInject.RewardModel.RewardsList.Add(reward);
            }
            return tutorialLevel;
        }
    }
}
