/*
 * Keeps the heartbeat registry model's three lists in step: registered entities are ticked, while
 * Register and Unregister only queue into pending add and remove lists. Only Update merges the
 * queues, before ticking, so a change made during a tick never alters the list being walked;
 * LateUpdate and FixedUpdate tick whatever is registered at that moment.
 */
using Common.Tools.Collections.List;
using Modules.Game.Core.Context;
using Modules.Game.Core.Data.Objects.Entity.Api;
using Modules.Game.Core.Service.Base;

namespace Modules.Game.Core.Service.Heartbeat
{
    /// <summary>
    /// The game's clock: on each Unity Update it advances Time by the frame's delta and ticks every
    /// registered entity; LateUpdate and FixedUpdate are passed on the same way. Registering and
    /// unregistering take effect at the next Update, as in the animation manager.
    /// </summary>
    public class HeartbeatService : ServiceBase
    {
        public static float Time { get; private set; }
        public static float DeltaTime { get; private set; }

        public HeartbeatService(GameContext gameContext) : base(gameContext)
        {
        }

        /// <summary>
        /// Queues an entity not yet registered, or one registered but queued for removal, so
        /// unregistering and registering again within a frame queues it back.
        /// </summary>
        public void Register(IUpdatableEntity entity)
        {
            if (!_heartbeatRegistryModel.RegisteredEntities.Contains(entity)
                || _heartbeatRegistryModel.PendingRemoveEntities.Contains(entity))
            {
                _heartbeatRegistryModel.PendingAddEntities.Add(entity);
            }
        }

        public void Unregister(IUpdatableEntity entity)
        {
            _heartbeatRegistryModel.PendingRemoveEntities.Add(entity);
        }

        public void Update()
        {
            // Time is the sum of the frame deltas over every Update call; being static, it is
            // shared by every instance.
            DeltaTime = UnityEngine.Time.deltaTime;
            Time += DeltaTime;

            // Merging first lets an entity registered since the last frame get its Update on this
            // one.
            UpdatePendingEntities();

            BetterList<IUpdatableEntity> entities = _heartbeatRegistryModel.RegisteredEntities;
            for (int i = 0; i < entities.size; i++)
            {
                entities.buffer[i].Update();
            }
        }

        public void LateUpdate()
        {
            BetterList<IUpdatableEntity> entities = _heartbeatRegistryModel.RegisteredEntities;
            for (int i = 0; i < entities.size; i++)
            {
                entities.buffer[i].LateUpdate();
            }
        }

        public void FixedUpdate()
        {
            BetterList<IUpdatableEntity> entities = _heartbeatRegistryModel.RegisteredEntities;
            for (int i = 0; i < entities.size; i++)
            {
                entities.buffer[i].FixedUpdate();
            }
        }

        private void UpdatePendingEntities()
        {
            BetterList<IUpdatableEntity> registered = _heartbeatRegistryModel.RegisteredEntities;
            BetterList<IUpdatableEntity> add = _heartbeatRegistryModel.PendingAddEntities;
            BetterList<IUpdatableEntity> remove = _heartbeatRegistryModel.PendingRemoveEntities;

            // Additions go in before removals, so a removal queued in the same frame can act on an
            // entity just added.
            for (int i = 0; i < add.size; i++)
            {
                registered.Add(add.buffer[i]);
            }
            for (int i = 0; i < remove.size; i++)
            {
                registered.Remove(remove.buffer[i]);
            }
            add.Clear();
            remove.Clear();
        }
    }
}
