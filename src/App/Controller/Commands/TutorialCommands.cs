/*
 * Answers questions about tutorial levels defined in the tutorial model and records their
 * completion in the SQLite game store. Completing a level stores it locally, sends it to the
 * server and, for power-up tutorials, turns the free power-up into a permanent, allowed one.
 * Category checks compare the model's levels in a category with the stored completion marks and
 * cache the answer for the Hard and Soft categories in the model.
 */
using Modules.App.Controller.Commands.Base;
using Modules.App.Data.Powerups;
using Modules.App.Data.Rewards;
using Modules.App.Data.Tutorial;
using Modules.App.Services.Resource.Sprites.Const;
using Modules.App.Services.SQLite.Wrap;
using System;

namespace Modules.App.Controller.Commands
{
    public class TutorialCommands : CommandsBase
    {
        public TutorialCommands()
        {
        }

        #region Region: Tutorial Levels

        /// <summary>
        /// Returns the first tutorial level whose reward Id matches; levels without a reward are
        /// skipped, and null means no match.
        /// </summary>
        public TutorialLevel FindTutorialLevelByRward(Reward reward)
        {
            foreach (var tutorialLevel in _appInject.TutorialModel.TutorialLevels)
            {
                if (tutorialLevel.Reward == null) continue;
                if (tutorialLevel.Reward.Id == reward.Id)
                {
                    return tutorialLevel;
                }
            }

            return null;
        }

        public bool HasTutorialCompleted(int numberLevel)
        {
            return _appInject.SQLGameService.HasTutorialLevel(numberLevel);
        }

        /// <summary>
        /// Expects the model to have a level for numberLevel; the cast is guarded by the Powerup
        /// type check. The server record is sent with no callbacks, so its outcome is not observed
        /// here.
        /// </summary>
        public void SetTutorialCompleted(int numberLevel)
        {
            var tutorialLevel = _appInject.TutorialModel.GetTutorialLevel(numberLevel);
            if (tutorialLevel.Type == TutorialLevelType.Powerup)
            {
                var tutorialPowerupLevel = (TutorialPowerupLevel)tutorialLevel;
                _appInject.PowerupsCommands.TransferFreeToPermanentPowerUp(tutorialPowerupLevel.PowerUpType);
                _appInject.PowerupsCommands.SetAllowedPowerUp(tutorialPowerupLevel.PowerUpType, true);
            }

            _appInject.AnalyticsService.LogDDNATutorialEvents("tutorialCompleted", -1);

            _appInject.SQLGameService.SetTutorialCompleted(tutorialLevel.Id, numberLevel);
            _appInject.ServerCommands.TutorialCompletedRecord(tutorialLevel, null, null);
        }

        /// <summary>
        /// Returns null, not an empty array, when nothing is completed; callers test for null.
        /// </summary>
        public TutorialMark[] GetAllTutorialCompleted()
        {
            var marks = _appInject.SQLGameService.GetAllTutorials();
            if (marks.Count == 0) return null;
            var result = new TutorialMark[marks.Count];
            for (var i = 0; i < result.Length; i++)
            {
                result[i] = new TutorialMark();
                result[i].NumberLevel = marks[i].numberLevel;
            }

            return result;
        }

        /// <summary>
        /// Counts category levels that have a completion mark; the inner break keeps a duplicate
        /// mark from counting a level twice. Example: levels 3, 5 and 8 with marks for 3 and 8 give
        /// 2 of 3, so false; no completions at all also give false because of the null return.
        /// </summary>
        public bool IsTutorialCompleteByCategory(TutorialCategoryType category)
        {
            var levelsInCategory = _appInject.TutorialModel.GetTutorialLevelsByCategory(category);
            if (levelsInCategory == null) return false;

            var levels = GetAllTutorialCompleted();
            if (levels == null) return false;

            var numberLevelsComplete = 0;
            for (int i = 0, l = levelsInCategory.Count; i < l; i++)
            {
                for (int k = 0, m = levels.Length; k < m; k++)
                {
                    if (levelsInCategory[i].Number == levels[k].NumberLevel)
                    {
                        numberLevelsComplete += 1;
                        break;
                    }
                }
            }

            // Only Hard and Soft results are cached in the model; other categories just return the
            // answer.
            var isTutorialComplete = numberLevelsComplete == levelsInCategory.Count;
            if (category == TutorialCategoryType.Hard)
            {
                _appInject.TutorialModel.IsHardTutorialComplete = isTutorialComplete;
            }
            else if (category == TutorialCategoryType.Soft)
            {
                _appInject.TutorialModel.IsSoftTutorialComplete = isTutorialComplete;
            }

            return isTutorialComplete;
        }

        public bool CheckTutorialArrowAfterLevel(int levelNumber)
        {
            // An arrow is needed after the first play of a level or while its tutorial is not yet
            // completed; the answer is also stored in the model.
            _appInject.TutorialModel.IsNeedTutorialArrowAfterLevel = _appInject.LevelsCommands.GetLevel(levelNumber).PlayedTimes == 1 || !_appInject.TutorialCommands.HasTutorialCompleted(levelNumber);
            return _appInject.TutorialModel.IsNeedTutorialArrowAfterLevel;
        }

        public bool CheckLevelOnTutorialCategory(TutorialCategoryType category, int levelNumber)
        {
            var tutorialLevel = _appInject.TutorialModel.GetTutorialLevel(levelNumber);
            return tutorialLevel != null && tutorialLevel.CategoryType == category;
        }

        public TutorialCategoryType GetTutorialLevelCategory(int levelNumber)
        {
            var tutorialLevel = _appInject.TutorialModel.GetTutorialLevel(levelNumber);
            if (tutorialLevel == null) return TutorialCategoryType.None;
            return tutorialLevel.CategoryType;
        }

        /// <summary>
        /// Gives PowerUpType.None for non-tutorial levels and for tutorial levels of other types.
        /// </summary>
        public PowerUpType CheckPowerUpTutorialLevel(int levelNumber)
        {
            var tutorialLevel = _appInject.TutorialModel.GetTutorialLevel(levelNumber);
            if (tutorialLevel != null && tutorialLevel.Type == TutorialLevelType.Powerup)
                return ((TutorialPowerupLevel)tutorialLevel).PowerUpType;
            return PowerUpType.None;
        }

        public bool CheckPowerUpTutorialLevel(int levelNumber, PowerUpType power)
        {
            var tutorialLevel = _appInject.TutorialModel.GetTutorialLevel(levelNumber);
            return tutorialLevel != null && tutorialLevel.Type == TutorialLevelType.Powerup && ((TutorialPowerupLevel)tutorialLevel).PowerUpType == power;
        }

        public bool CheckIsTutorialLevel(int levelNumber)
        {
            var tutorialLevel = _appInject.TutorialModel.GetTutorialLevel(levelNumber);
            return tutorialLevel != null;
        }

        #endregion
    }
}
