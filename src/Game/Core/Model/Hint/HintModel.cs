/*
 * Keeps two parallel sets of hint bookkeeping, one for match hints and one for tutorial hints.
 * Each set has a request flag, a start time, an end time and a counter. The model holds no logic
 * of its own: other code writes the values through the setters. Initialize, Reset and Release all
 * end in Reset, which zeroes every field.
 */
using Modules.Game.Core.Context;
using Modules.Game.Core.Model.Base;

namespace Modules.Game.Core.Model.Hint
{
    public class HintModel : ModelBase
    {
        private bool _needMatchHints;
        /// <summary>
        /// After Reset both times read 0.0, which is the same value as a hint recorded at time
        /// zero.
        /// </summary>
        private float _lastMatchHintsStartTime;
        private float _lastMatchHintsEndTime;
        /// <summary>
        /// No limit is enforced on this counter here; Reset sets it back to 0.
        /// </summary>
        private int _matchHintsCount;

        /// <summary>
        /// The tutorial fields mirror the match-hint fields above and are reset to the same
        /// defaults.
        /// </summary>
        private bool _needTutorialHints;
        private float _lastTutorialHintsStartTime;
        private float _lastTutorialHintsEndTime;
        private int _tutorialHintsCount;


        public HintModel(GameContext gameContext) : base(gameContext)
        {

        }


        #region Public properties

        public bool NeedMatchHints
        {
            get { return _needMatchHints; }
            set { _needMatchHints = value; }
        }


        public float LastMatchHintsStartTime
        {
            get { return _lastMatchHintsStartTime; }
            set { _lastMatchHintsStartTime = value; }
        }


        public float LastMatchHintsEndTime
        {
            get { return _lastMatchHintsEndTime; }
            set { _lastMatchHintsEndTime = value; }
        }


        public int MatchHintsCount
        {
            get { return _matchHintsCount; }
            set { _matchHintsCount = value; }
        }


        public bool NeedTutorialHints
        {
            get { return _needTutorialHints; }
            set { _needTutorialHints = value; }
        }


        public float LastTutorialHintsStartTime
        {
            get { return _lastTutorialHintsStartTime; }
            set { _lastTutorialHintsStartTime = value; }
        }


        public float LastTutorialHintsEndTime
        {
            get { return _lastTutorialHintsEndTime; }
            set { _lastTutorialHintsEndTime = value; }
        }


        public int TutorialHintsCount
        {
            get { return _tutorialHintsCount; }
            set { _tutorialHintsCount = value; }
        }

        #endregion


        #region Public members

        public override void Initialize()
        {
            Release();
        }


        /// <summary>
        /// Clears both hint groups together; this class has no way to reset only one group.
        /// </summary>
        public override void Reset()
        {
            _needMatchHints = false;
            _lastMatchHintsStartTime = 0.0f;
            _lastMatchHintsEndTime = 0.0f;
            _matchHintsCount = 0;

            _needTutorialHints = false;
            _lastTutorialHintsStartTime = 0.0f;
            _lastTutorialHintsEndTime = 0.0f;
            _tutorialHintsCount = 0;
        }


        public override void Release()
        {
            Reset();
        }

        #endregion
    }
}
