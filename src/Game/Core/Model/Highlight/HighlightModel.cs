/*
 * Stores the current highlight kind and whether the selection is highlighted. Both are plain
 * settable values that Reset returns to HighlightType.None and false.
 */
using Modules.Game.Core.Context;
using Modules.Game.Core.Data.Types.Enum.Highlight;
using Modules.Game.Core.Model.Base;

namespace Modules.Game.Core.Model.Highlight
{
    public class HighlightModel : ModelBase
    {
        private HighlightType _highlightType;
        private bool _highlightSelection;


        public HighlightModel(GameContext gameContext) : base(gameContext)
        {

        }


        #region Public properties

        public HighlightType HighlightType
        {
            get { return _highlightType; }
            set { _highlightType = value; }
        }


        public bool HighlightSelection
        {
            get { return _highlightSelection; }
            set { _highlightSelection = value; }
        }

        #endregion


        #region Public members

        /// <summary>
        /// Initialize only calls Release, which in turn calls Reset, so a newly initialized model
        /// has the same defaults as a reset one.
        /// </summary>
        public override void Initialize()
        {
            Release();
        }


        public override void Reset()
        {
            _highlightType = HighlightType.None;
            _highlightSelection = false;
        }


        public override void Release()
        {
            Reset();
        }

        #endregion
    }
}
