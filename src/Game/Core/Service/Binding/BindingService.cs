/*
 * Keeps two-way id pairings grouped by an integer tag, stored in _bindingModel.Binding as one
 * BiDictionary per tag. A caller adds a pair once and can then look it up or remove it from either
 * side. Lookups and removals on a tag that was never added change nothing, and lookups report
 * false.
 */
using Modules.Game.Core.Context;
using Modules.Game.Core.Service.Base;
using Common.Tools.Collections.Dictionary;

namespace Modules.Game.Core.Service.Binding
{
    public class BindingService : ServiceBase
    {
        #region Constructor

        public BindingService(GameContext gameContext)
            : base(gameContext) {
        }

        #endregion

        #region Global

        /// <summary>
        /// Creates the BiDictionary for the tag on its first add, so no tag needs to be registered
        /// in advance.
        /// </summary>
        public void AddBinding(int tag, int firstId, int secondId) {
            var bindings = _bindingModel.Binding;
            BiDictionary<int, int> binding = null;
            if (!bindings.TryGetValue(tag, out binding)) {
                binding = new BiDictionary<int, int>();
                bindings.Add(tag, binding);
            }
            binding.Add(firstId, secondId);
        }

        /// <summary>
        /// An unknown tag returns false with secondId -1. For a known tag, both the result and the
        /// out value come from the BiDictionary lookup.
        /// </summary>
        public bool TryGetBindingByFirst(int tag, int firstId, out int secondId) {
            var bindings = _bindingModel.Binding;
            var result = false;
            var id = -1;
            BiDictionary<int, int> binding = null;
            if (bindings.TryGetValue(tag, out binding)) {
                result = binding.TryGetByFirst(firstId, out id);
            }
            secondId = id;
            return result;
        }

        /// <summary>
        /// Mirror of TryGetBindingByFirst: an unknown tag gives false and firstId -1.
        /// </summary>
        public bool TryGetBindingBySecond(int tag, int secondId, out int firstId) {
            var bindings = _bindingModel.Binding;
            var result = false;
            var id = -1;
            BiDictionary<int, int> binding = null;
            if (bindings.TryGetValue(tag, out binding)) {
                result = binding.TryGetBySecond(secondId, out id);
            }
            firstId = id;
            return result;
        }

        /// <summary>
        /// A missing tag or id is ignored; a tag's dictionary stays in place even after its last
        /// pair is removed.
        /// </summary>
        public void RemoveBindingByFirst(int tag, int firstId) {
            var bindings = _bindingModel.Binding;
            BiDictionary<int, int> binding = null;
            if (bindings.TryGetValue(tag, out binding)) {
                binding.TryRemoveByFirst(firstId);
            }
        }

        /// <summary>
        /// Same rules as RemoveBindingByFirst, keyed by the second id.
        /// </summary>
        public void RemoveBindingBySecond(int tag, int secondId) {
            var bindings = _bindingModel.Binding;
            BiDictionary<int, int> binding = null;
            if (bindings.TryGetValue(tag, out binding)) {
                binding.TryRemoveBySecond(secondId);
            }
        }

        #endregion
    }
}
