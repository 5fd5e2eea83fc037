/*
 * Stores the shared actor registry: registered GameActor objects, an int-keyed index of
 * IIdentifiableEntity, DisplayActor objects waiting to be unregistered, and the last actor id. The
 * model only holds this state; other code changes the exposed collections and sets LastActorId.
 * Initialize creates empty collections. Reset empties them in place and sets the id to zero.
 * Release resets and then drops them.
 */
using System.Collections.Generic;
using Common.Tools.Collections.List;
using Modules.Game.Core.Context;
using Modules.Game.Core.Data.Objects.Entity.Api;
using Modules.Game.Core.Model.Base;
using Modules.Game.Core.View.Actor.Base;

namespace Modules.Game.Core.Model.Actor
{
    public class ActorRegistryModel : ModelBase
    {
        #region Variables
        #region Backing variables

        private BetterList<GameActor> _registeredActors;

        private Dictionary<int, IIdentifiableEntity> _registryIndex;

        private BetterList<DisplayActor> _pendingUnregisterActors;

        /// <summary>
        /// Becomes 0 on Reset. The model never increases it, so code that issues ids must update it
        /// through the setter.
        /// </summary>
        private int _lastActorId;

        #endregion
        #endregion

        #region Constructors

        public ActorRegistryModel(GameContext gameContext) : base(gameContext)
        {
        }

        #endregion

        #region Getters/Setters

        /// <summary>
        /// Returns the live list, not a copy, so changes made by callers are shared. It is null
        /// before Initialize and after Release.
        /// </summary>
        public BetterList<GameActor> RegisteredActors
        {
            get { return _registeredActors; }
        }

        public Dictionary<int, IIdentifiableEntity> RegistryIndex
        {
            get { return _registryIndex; }
        }

        public BetterList<DisplayActor> PendingUnregisterActors
        {
            get { return _pendingUnregisterActors; }
        }

        public int LastActorId
        {
            get { return _lastActorId; }
            set { _lastActorId = value; }
        }

        #endregion

        #region Initialize/Release

        public override void Initialize()
        {
            // Release runs first, so calling Initialize again replaces the collections with new
            // empty ones.
            Release();

            _registeredActors = new BetterList<GameActor>();
            _registryIndex = new Dictionary<int, IIdentifiableEntity>();
            _pendingUnregisterActors = new BetterList<DisplayActor>();
        }

        public override void Reset()
        {
            // The null checks let Reset run before Initialize, which happens when Initialize calls
            // Release.
            if (_registeredActors != null)
            {
                _registeredActors.Clear();
            }

            if (_registryIndex != null)
            {
                _registryIndex.Clear();
            }

            if (_pendingUnregisterActors != null)
            {
                _pendingUnregisterActors.Clear();
            }

            _lastActorId = 0;
        }

        public override void Release()
        {
            Reset();

            if (_registeredActors != null)
            {
                _registeredActors.Release();
            }
            _registeredActors = null;

            // The index was already cleared by Reset above and is simply dropped. Only the
            // BetterList instances get their own Release call.
            _registryIndex = null;

            if (_pendingUnregisterActors != null)
            {
                _pendingUnregisterActors.Release();
            }
            _pendingUnregisterActors = null;
        }

        #endregion
    }
}
