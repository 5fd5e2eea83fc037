/*
 * Wraps the pool manager. Retain spawns a named prefab under a parent and returns its component of
 * type T, and Release despawns an actor's cached transform back into the pool.
 */
using Modules.Game.Core.View.Actor.Base;
using Modules.Game.Core.Context;
using Modules.Game.Core.Service.Base;
using Common.Managers.Pool.Impl;
using UnityEngine;

namespace Modules.Game.Core.Service.Actor
{
    public class ActorFactoryService : ServiceBase
    {
        public ActorFactoryService(GameContext gameContext) : base(gameContext)
        {
        }

        public T Retain<T>(string prefabName, Transform parent) where T : DisplayActor
        {
            var poolManager = _poolModel.PoolManager;
            var transform = poolManager.Spawn(prefabName, parent, true);

            // The as-cast yields null when the spawned object has no component of type T, and
            // ActorManagerService.Create checks for that null.
            var actor = transform.GetComponent(typeof(T)) as T;
            return actor;
        }

        public void Release(DisplayActor actor)
        {
            var poolManager = _poolModel.PoolManager;
            poolManager.Despawn(actor.GetCachedTransform());
        }
    }
}
