/*
 * Stores the player's progress through a level. It keeps move and score counters, star thresholds
 * with their indexes and a success flag, and the progress toward score, floor and element targets.
 * It contains no rules; other code assigns every value through the setters. Initialize, Reset and
 * Release all end in Reset, which zeroes the counters and sets every list and TrSetting to null.
 */
using System.Collections.Generic;
using Modules.Game.Core.Context;
using Modules.Game.Core.Model.Base;
using m3core.v3.cmp;

namespace Modules.Game.Core.Model.State
{
    public class GameProgressModel : ModelBase
    {
        private int _playerMovesCount;
        private int _playerScoresCount;
        /// <summary>
        /// After Reset these lists are null rather than empty, so they must be assigned before use,
        /// and readers need a null check.
        /// </summary>
        private List<StarBorder> _playerScoresStars;
        private List<int> _playerScoresStarsIndexes;
        private bool _playerScoresStarsSuccess;
        private TrSetting _targetScoresProgress;
        private TrSetting _targetFloorsProgress;
        /// <summary>
        /// Holds a list of TrSetting values, unlike the single score and floor targets above.
        /// </summary>
        private List<TrSetting> _targetElementsProgress;


        public GameProgressModel(GameContext gameContext) : base(gameContext)
        {

        }


        #region Public properties

        public int PlayerMovesCount
        {
            get { return _playerMovesCount; }
            set { _playerMovesCount = value; }
        }


        public int PlayerScoresCount
        {
            get { return _playerScoresCount; }
            set { _playerScoresCount = value; }
        }


        public List<StarBorder> PlayerScoresStars
        {
            get { return _playerScoresStars; }
            set { _playerScoresStars = value; }
        }


        public List<int> PlayerScoresStarsIndexes
        {
            get { return _playerScoresStarsIndexes; }
            set { _playerScoresStarsIndexes = value; }
        }


        public bool PlayerScoresStarsSuccess
        {
            get { return _playerScoresStarsSuccess; }
            set { _playerScoresStarsSuccess = value; }
        }


        public TrSetting TargetScoresProgress
        {
            get { return _targetScoresProgress; }
            set { _targetScoresProgress = value; }
        }


        public TrSetting TargetFloorsProgress
        {
            get { return _targetFloorsProgress; }
            set { _targetFloorsProgress = value; }
        }


        public List<TrSetting> TargetElementsProgress
        {
            get { return _targetElementsProgress; }
            set { _targetElementsProgress = value; }
        }

        #endregion


        #region Public members

        public override void Initialize()
        {
            Release();
        }


        /// <summary>
        /// Replaces the lists with null instead of clearing them, so a list object handed out
        /// earlier keeps its contents.
        /// </summary>
        public override void Reset()
        {
            _playerMovesCount = 0;
            _playerScoresCount = 0;
            _playerScoresStars = null;
            _playerScoresStarsIndexes = null;
            _playerScoresStarsSuccess = false;

            _targetScoresProgress = null;
            _targetFloorsProgress = null;
            _targetElementsProgress = null;
        }


        public override void Release()
        {
            Reset();
        }

        #endregion
    }
}
