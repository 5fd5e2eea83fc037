/*
 * Tracks whether a tutorial is enabled, whether it has started or ended, the current tutorial step
 * with first and last flags, and the turn numbers at which it started and ended. IsTutorialMode
 * combines three of these flags. NeedTutorial can be set only through Initialize. Reset clears the
 * progress fields but keeps NeedTutorial, while Release clears both.
 */
using Modules.Game.Core.Context;
using Modules.Game.Core.Model.Base;
using m3core.v3.game.cmp;

namespace Modules.Game.Core.Model.Tutorial
{
    public class TutorialModel : ModelBase
    {
        private bool _needTutorial;
        private bool _isTutorialStarted;
        private bool _isTutorialEnded;
        private SGTutorial _tutorialStep;
        private bool _isFirstTutorialStep;
        private bool _isLastTutorialStep;
        private int _tutorialStartTurnNumber;
        private int _tutorialEndTurnNumber;


        public TutorialModel(GameContext gameContext) : base(gameContext)
        {

        }


        #region Public properties

        /// <summary>
        /// Read-only; its value comes from Initialize and is cleared only by Release.
        /// </summary>
        public bool NeedTutorial
        {
            get { return _needTutorial; }
        }


        /// <summary>
        /// True only while the tutorial is enabled, started and not yet ended. With NeedTutorial
        /// true, started true and ended false it returns true. Once IsTutorialEnded is set it
        /// returns false, even though started stays true.
        /// </summary>
        public bool IsTutorialMode
        {
            get { return _needTutorial && _isTutorialStarted && !_isTutorialEnded; }
        }


        public bool IsTutorialStarted
        {
            get { return _isTutorialStarted; }
            set { _isTutorialStarted = value; }
        }


        public bool IsTutorialEnded
        {
            get { return _isTutorialEnded; }
            set { _isTutorialEnded = value; }
        }


        public SGTutorial TutorialStep
        {
            get { return _tutorialStep; }
            set { _tutorialStep = value; }
        }


        public bool IsFirstTutorialStep
        {
            get { return _isFirstTutorialStep; }
            set { _isFirstTutorialStep = value; }
        }


        public bool IsLastTutorialStep
        {
            get { return _isLastTutorialStep; }
            set { _isLastTutorialStep = value; }
        }


        public int TutorialStartTurnNumber
        {
            get { return _tutorialStartTurnNumber; }
            set { _tutorialStartTurnNumber = value; }
        }


        public int TutorialEndTurnNumber
        {
            get { return _tutorialEndTurnNumber; }
            set { _tutorialEndTurnNumber = value; }
        }

        #endregion


        #region Public members

        /// <summary>
        /// Calls Reset rather than Release, so earlier progress is cleared, and then NeedTutorial
        /// is overwritten with the given flag.
        /// </summary>
        public void Initialize(bool isTutorialEnabled)
        {
            Reset();
            _needTutorial = isTutorialEnabled;
        }


        public override void Reset()
        {
            _isTutorialStarted = false;
            _isTutorialEnded = false;
            _tutorialStep = null;
            _isFirstTutorialStep = false;
            _isLastTutorialStep = false;
            _tutorialStartTurnNumber = 0;
            _tutorialEndTurnNumber = 0;
        }


        public override void Release()
        {
            Reset();
            _needTutorial = false;
        }

        #endregion
    }
}
