/*
 * Holds state for the level being played: its number, target, result, moves left, tutorial flag,
 * the friends beaten and the level load timing. Outside code sets each value through its property;
 * nothing is computed here except the loading duration.
 */
using System.Collections.Generic;
using Modules.App.Data.Levels;
using Modules.App.Data.Users;
using Modules.App.Models.Base;
using m3core.v3.api;

namespace Modules.App.Models
{
    public class InGameModel : ModelBase
    {
        private int           _levelNumber;
        private ITarget       _levelTarget;
        private List<Friend>  _beatedFriends;
        private LevelResult   _levelResult;
        private int           _remainingMoves;
        private bool          _wasTutorial;
        
        // Time to load level
        private float         _loadLevelStartedTime;
        private float         _loadLevelFinishedTime;

        public InGameModel()
        {
        }

        #region Properties

        public bool WasTutorial
        {
            get { return _wasTutorial; }
            set { _wasTutorial = value; }
        }

        public float LoadLevelStartedTime
        {
            get { return _loadLevelStartedTime; }
            set { _loadLevelStartedTime = value; }
        }

        public float LoadLevelFinishedTime
        {
            get { return _loadLevelFinishedTime; }
            set { _loadLevelFinishedTime = value; }
        }

        /// <summary>
        /// Only meaningful once both times are set; e.g. started 2.5 and finished 4.0 gives 1.5,
        /// while a finish time left at 0 gives a negative value.
        /// </summary>
        public float LevelLoadingTime
        {
            get { return _loadLevelFinishedTime - _loadLevelStartedTime; }
        }

        public int LevelNumber
        {
            get { return _levelNumber; }
            set { _levelNumber = value; }
        }

        public ITarget LevelTarget
        {
            get { return _levelTarget; }
            set { _levelTarget = value; }
        }

        /// <summary>
        /// Not created in the constructor, so it is null until assigned.
        /// </summary>
        public List<Friend> BeatedFriends
        {
            get { return _beatedFriends; }
            set { _beatedFriends = value; }
        }

        public LevelResult LevelResult
        {
            get { return _levelResult; }
            set { _levelResult = value; }
        }
        
        public int RemainingMoves
        {
            get { return _remainingMoves; }
            set { _remainingMoves = value; }
        }

        #endregion
    }
}
