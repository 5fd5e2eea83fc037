/*
 * Stores one dictionary mapping an int key to a BiDictionary of int pairs. The model creates,
 * clears and drops this dictionary but never fills it. Entries are added and read by code that
 * uses the Binding getter.
 */
using System.Collections.Generic;
using Common.Tools.Collections.Dictionary;
using Modules.Game.Core.Context;
using Modules.Game.Core.Model.Base;

namespace Modules.Game.Core.Model.Binding
{
    public class BindingModel : ModelBase
    {
        #region Variables

        #region Backing variables

        private Dictionary<int, BiDictionary<int, int>> _binding;

        #endregion

        #endregion

        #region Constructors

        public BindingModel(GameContext gameContext) : base(gameContext)
        {
        }

        #endregion

        #region Getters/Setters

        public Dictionary<int, BiDictionary<int, int>> Binding
        {
            // Returns the live dictionary. It is null before Initialize and after Release.
            get { return _binding; }
        }

        #endregion

        #region Initialize/Release

        public override void Initialize()
        {
            // Release runs first, so calling Initialize again replaces any earlier dictionary with
            // an empty one.
            Release();

            _binding = new Dictionary<int, BiDictionary<int, int>>();
        }

        /// <summary>
        /// Reset clears only the outer dictionary. The inner BiDictionary instances are dropped
        /// with their entries and are not cleared one by one.
        /// </summary>
        public override void Reset()
        {
            if (_binding != null)
            {
                _binding.Clear();
            }
        }

        public override void Release()
        {
            Reset();

            _binding = null;
        }

        #endregion
    }
}
