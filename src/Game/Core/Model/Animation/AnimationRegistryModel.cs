/*
 * Stores three BetterList collections of AnimationBase, named registered, pending-add and
 * pending-remove, plus the last animation id. The model never moves items between the lists; that
 * is left to the code that uses the getters. Initialize creates the lists, Reset empties them and
 * sets the id to zero, and Release resets them, releases each list and drops it.
 */
using Common.Tools.Collections.List;
using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Visual.Base;
using Modules.Game.Core.Model.Base;

namespace Modules.Game.Core.Model.Animation
{
    public class AnimationRegistryModel : ModelBase
    {
        #region Variables

        #region Backing variables

        private BetterList<AnimationBase> _registeredAnimations;

        private BetterList<AnimationBase> _pendingAddAnimations;

        private BetterList<AnimationBase> _pendingRemoveAnimations;

        /// <summary>
        /// Becomes 0 on Reset. Nothing here increases it, so the code that numbers animations must
        /// write it back through the setter.
        /// </summary>
        private int _lastAnimationId;

        #endregion
        #endregion

        #region Constructors

        public AnimationRegistryModel(GameContext gameContext) : base(gameContext)
        {
        }

        #endregion

        #region Getters/Setters

        /// <summary>
        /// Each getter returns the live list, which is null before Initialize and after Release.
        /// </summary>
        public BetterList<AnimationBase> RegisteredAnimations
        {
            get { return _registeredAnimations; }
        }

        public BetterList<AnimationBase> PendingAddAnimations
        {
            get { return _pendingAddAnimations; }
        }

        public BetterList<AnimationBase> PendingRemoveAnimations
        {
            get { return _pendingRemoveAnimations; }
        }

        public int LastAnimationId
        {
            get { return _lastAnimationId; }
            set { _lastAnimationId = value; }
        }

        #endregion

        #region Initialize/Release

        public override void Initialize()
        {
            // Release runs first, so calling Initialize again discards the old lists before new
            // empty ones are made.
            Release();

            _registeredAnimations = new BetterList<AnimationBase>();
            _pendingAddAnimations = new BetterList<AnimationBase>();
            _pendingRemoveAnimations = new BetterList<AnimationBase>();
        }

        public override void Reset()
        {
            // Null checks let Reset work while the lists do not exist yet, as when Initialize
            // calls Release for the first time.
            if (_registeredAnimations != null)
            {
                _registeredAnimations.Clear();
            }

            if (_pendingAddAnimations != null)
            {
                _pendingAddAnimations.Clear();
            }

            if (_pendingRemoveAnimations != null)
            {
                _pendingRemoveAnimations.Clear();
            }

            _lastAnimationId = 0;
        }

        public override void Release()
        {
            Reset();

            // Each list is emptied by Reset above, then released and set to null, so later access
            // through the getters sees null.
            if (_registeredAnimations != null)
            {
                _registeredAnimations.Release();
            }
            _registeredAnimations = null;

            if (_pendingAddAnimations != null)
            {
                _pendingAddAnimations.Release();
            }
            _pendingAddAnimations = null;

            if (_pendingRemoveAnimations != null)
            {
                _pendingRemoveAnimations.Release();
            }
            _pendingRemoveAnimations = null;
        }

        #endregion
    }
}
