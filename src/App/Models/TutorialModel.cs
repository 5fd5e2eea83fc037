/*
 * Holds tutorial state as independent flags, the type of tutorial that is pending, and an array of
 * tutorial levels. Lookups scan that array by level number, id, index or category, so the array
 * must be assigned before any of them runs. IsNeedTutorialByType combines the pending flag with
 * the stored type.
 */
#region

using System.Collections.Generic;
using Modules.App.Data.Tutorial;
using Modules.App.Models.Base;
using m3core.v3.type;

#endregion

namespace Modules.App.Models
{
    public class TutorialModel : ModelBase
    {
        private bool _isNeedTutorial;
        private bool _isGameTutorialEnabled;
        private bool _isUITutorialEnabled;
        private bool _isNeedTutorialArrowAfterLevel;
        private bool _isHardTutorialComplete;
        private bool _isSoftTutorialComplete;

        private TypeTutorial _typeTutorial;

        private TutorialLevel[] _tutorialLevels;

        public TutorialModel()
        {
        }

        public bool IsNeedTutorialArrowAfterLevel
        {
            get { return _isNeedTutorialArrowAfterLevel; }
            set { _isNeedTutorialArrowAfterLevel = value; }
        }

        public bool IsHardTutorialComplete
        {
            get { return _isHardTutorialComplete; }
            set { _isHardTutorialComplete = value; }
        }

        public bool IsSoftTutorialComplete
        {
            get { return _isSoftTutorialComplete; }
            set { _isSoftTutorialComplete = value; }
        }

        public bool IsGameTutorialEnabled
        {
            get { return _isGameTutorialEnabled; }
            set { _isGameTutorialEnabled = value; }
        }

        public bool IsUITutorialEnabled
        {
            get { return _isUITutorialEnabled; }
            set { _isUITutorialEnabled = value; }
        }

        public bool IsNeedTutorial
        {
            get { return _isNeedTutorial; }
            set { _isNeedTutorial = value; }
        }

        public TypeTutorial TypeTutorial
        {
            get { return _typeTutorial; }
            set { _typeTutorial = value; }
        }

        public TutorialLevel[] TutorialLevels
        {
            get { return _tutorialLevels; }
            set { _tutorialLevels = value; }
        }

        public TutorialLevel GetTutorialLevel(int levelNumber)
        {
            // The scan continues after a match, so if several entries share a number the last one
            // wins. With no match the result stays at default, which is null for this reference
            // type.
            var level = default(TutorialLevel);
            foreach (var levelItem in _tutorialLevels)
            {
                if (levelItem.Number == levelNumber)
                {
                    level = levelItem;
                }
            }
            return level;
        }

        public TutorialLevel GetTutorialById(int id)
        {
            // Unlike GetTutorialLevel, this returns the first entry with the given id.
            for (int i = 0; i < _tutorialLevels.Length; i++)
            {
                if (_tutorialLevels[i].Id == id)
                {
                    return _tutorialLevels[i];
                }
            }
            return null;
        }

        public int GetTutorialIdxById(int id)
        {
            // Returns the array position of the first matching id, or -1 when none matches; an id
            // held by the third entry gives 2.
            for (int i = 0; i < _tutorialLevels.Length; i++)
            {
                if (_tutorialLevels[i].Id == id)
                {
                    return i;
                }
            }
            return -1;
        }

        public List<TutorialLevel> GetTutorialLevelsByCategory(TutorialCategoryType category)
        {
            // Builds a new list in array order, which is empty when nothing matches.
            var list = new List<TutorialLevel>();
            foreach (var levelItem in _tutorialLevels)
            {
                if(levelItem.CategoryType == category)
                {
                    list.Add(levelItem);
                }
            }
            return list;
        }

        public bool IsNeedTutorialByType(TypeTutorial type)
        {
            // Returns true only while a tutorial is pending and the stored type equals the one
            // asked for, so setting TypeTutorial alone is not enough.
            return _isNeedTutorial && _typeTutorial == type;
        }
    }
}
