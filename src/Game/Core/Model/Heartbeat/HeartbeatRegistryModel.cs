/*
 * Holds three lists of updatable entities for other code to read and change through the getters:
 * the registered set, pending additions and pending removals. The model never moves entries
 * between the lists itself. Initialize creates empty lists, and Reset empties them but keeps the
 * list objects. Release empties and releases them and leaves the fields null until the next
 * Initialize.
 */
using Common.Tools.Collections.List;
using Modules.Game.Core.Context;
using Modules.Game.Core.Data.Objects.Entity.Api;
using Modules.Game.Core.Model.Base;

namespace Modules.Game.Core.Model.Heartbeat
{
    public class HeartbeatRegistryModel : ModelBase
    {
        private BetterList<IUpdatableEntity> _registeredEntities;
        private BetterList<IUpdatableEntity> _pendingAddEntities;
        private BetterList<IUpdatableEntity> _pendingRemoveEntities;

        
        public HeartbeatRegistryModel(GameContext gameContext) : base(gameContext)
        {

        }


        #region Public properties

        public BetterList<IUpdatableEntity> RegisteredEntities
        {
            get { return _registeredEntities; }
        }


        public BetterList<IUpdatableEntity> PendingAddEntities
        {
            get { return _pendingAddEntities; }
        }


        public BetterList<IUpdatableEntity> PendingRemoveEntities
        {
            get { return _pendingRemoveEntities; }
        }

        #endregion


        #region Public members

        /// <summary>
        /// Release runs first, so a second Initialize throws away the earlier lists and ends with
        /// fresh, empty ones. On the first call the fields are still null, and the null-conditional
        /// calls in Release do nothing.
        /// </summary>
        public override void Initialize()
        {
            Release();

            _registeredEntities = new BetterList<IUpdatableEntity>();
            _pendingAddEntities = new BetterList<IUpdatableEntity>();
            _pendingRemoveEntities = new BetterList<IUpdatableEntity>();
        }


        public override void Reset()
        {
            _registeredEntities?.Clear();
            _pendingAddEntities?.Clear();
            _pendingRemoveEntities?.Clear();
        }


        /// <summary>
        /// Reset runs before each list's Release, so every list is emptied first. The fields are
        /// then set to null, and the properties return null until Initialize runs again.
        /// </summary>
        public override void Release()
        {
            Reset();

            _registeredEntities?.Release();
            _registeredEntities = null;

            _pendingAddEntities?.Release();
            _pendingAddEntities = null;

            _pendingRemoveEntities?.Release();
            _pendingRemoveEntities = null;
        }

        #endregion
    }
}
