/*
 * Holds a fixed-size array of levels where level number n lives in slot n minus one, so level 1 is
 * in slot 0. AddLevel fills an empty slot or merges a better result into an occupied one. GetLevel
 * and GetLevels read levels by number. SetActiveLevel and ResetProgress change flags and results
 * on the stored objects in place. Level numbers outside 1 to the array length are ignored or give
 * null.
 */
#region

using System.Collections.Generic;
using Modules.App.Data.Levels;
using Modules.App.Models.Base;

#endregion

namespace Modules.App.Models
{
    public class LevelModel : ModelBase
    {
        public const int DefaultNumberLevels = 120;

        private Level[] _levels;

        public LevelModel(int numberLevels = DefaultNumberLevels)
        {
            _levels = new Level[numberLevels];
        }

        public Level[] Levels
        {
            get { return _levels; }
            set { _levels = value; }
        }

        public int NumberLevels
        {
            get { return _levels.Length; }
        }

        /// <summary>
        /// Replaces the array with a new empty one of the given size, which drops every stored
        /// level and its progress.
        /// </summary>
        public void CreateLevelModel(int numberLevels)
        {
            _levels = new Level[numberLevels];
        }

        public void AddLevel(Level level)
        {
            // Level numbers start at 1. With the default size of 120, level 120 maps to index 119,
            // the last slot, while level 0 or 121 falls outside and is dropped without notice.
            int index = level.Number - 1;

            if (!((index < 0) || (index > (_levels.Length - 1))))
            {
                //Existed LevelManager - replace
                if (_levels[index] != null)
                {
                    // An occupied slot keeps its own object and only its Result may change. A
                    // missing result is simply taken from the incoming level, even if that one is
                    // null. An existing result is replaced only by a higher score: a stored 300
                    // against an incoming 450 is replaced, but an incoming 200 is dropped.
                    if (_levels[index].Result == null)
                    {
                        _levels[index].Result = level.Result;
                    }
                    else if (level.Result != null && _levels[index].Result.Scores < level.Result.Scores)
                    {
                        _levels[index].Result = level.Result;
                    }
                }
                else
                {
                    _levels[index] = level;
                }
            }
        }


        public void SetActiveLevel(int numberLevel)
        {
            int index = numberLevel - 1;
            if (index < 0 || index > _levels.Length - 1)
            {
                return;
            }
            Level level = _levels[index];
            // An empty slot is skipped. Earlier current flags are not cleared here.
            if (level == null)
            {
                return;
            }
            level.IsCurrent = true;
        }


        public Level GetLevel(int numberLevel)
        {
            int index = numberLevel - 1;
            if (index < 0 || index > _levels.Length - 1)
            {
                return null;
            }
            return _levels[index];
        }

        public List<Level> GetLevels(int begin, int end)
        {
            var levels = new List<Level>();
            // The range is 1-based and includes both ends. Out-of-range numbers and empty slots
            // are skipped, so GetLevels(1, 5) on a model holding only levels 1 to 3 returns three
            // items.
            for (int i = begin; i <= end; i++)
            {
                Level level = GetLevel(i);
                if (level != null)
                {
                    levels.Add(level);
                }
            }
            return levels;
        }

        public void ResetProgress()
        {
            // Clears results and current flags but keeps the level objects, so GetLevel and
            // GetLevels still return them afterwards.
            for (int i = 0; i < _levels.Length; i++)
            {
                // Empty slots are skipped.
                if (_levels[i] == null)
                {
                    continue;
                }
                _levels[i].Result = null;
                _levels[i].IsCurrent = false;
            }
        }
    }
}
