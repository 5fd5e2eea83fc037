/*
 * Holds a list of grid coordinates chosen by input and a flag saying whether that selection was
 * validated. Initialize creates the list, and Reset empties it and clears the flag. Release also
 * releases the list and sets it to null.
 */
using Common.Tools.Collections.List;
using Modules.Game.Core.Context;
using Modules.Game.Core.Model.Base;
using m3core.v3.cmp;

namespace Modules.Game.Core.Model.Input
{
    public class InputSelectionModel : ModelBase
    {
        private BetterList<PVector2> _selection;
        private bool _isValidated;


        public InputSelectionModel(GameContext gameContext) : base(gameContext)
        {

        }


        #region Public properties

        /// <summary>
        /// The setter can replace the list object, and Release then releases whichever list was
        /// assigned last.
        /// </summary>
        public BetterList<PVector2> Selection
        {
            get { return _selection; }
            set { _selection = value; }
        }


        public bool IsValidated
        {
            get { return _isValidated; }
            set { _isValidated = value; }
        }

        #endregion


        #region Public members

        public override void Initialize()
        {
            Release();

            _selection = new BetterList<PVector2>();
        }


        public override void Reset()
        {
            _selection?.Clear();
            _isValidated = false;
        }


        public override void Release()
        {
            Reset();

            _selection?.Release();
            _selection = null;
        }

        #endregion
    }
}
