/*
 * Keeps the registry of game actors. Create takes an instance from the factory, gives it an id,
 * marker and timestamp, and records it in both the registered list and the id index. The marker
 * tracks each actor's state: active actors are matched by the lookups, deactivated ones wait in a
 * pending list, and unregistered ones have been released to the pool. Remove walks an actor and
 * all its descendants breadth-first, detaching them and dropping their bindings, then unregisters
 * them at once or defers them. Update then releases a share of the deferred actors each frame.
 */
using System.Collections.Generic;
using Modules.Game.Core.Data.Objects.Entity.Api;
using Common.Tools.Collections.List;
using Modules.Game.Core.View.Actor.Base;
using Modules.Game.Core.Data.Types.Const.Actor;
using Modules.Game.Core.View.Actor.Extensions;
using Modules.Game.Core.Context;
using Modules.Game.Core.Service.Base;
using Common.Utils;

namespace Modules.Game.Core.Service.Actor
{
    public class ActorManagerService : ServiceBase, IUpdatableEntity
    {
        /// <summary>
        /// Every actor created here starts with this label.
        /// </summary>
        private const int LabelNone = 0;
        /// <summary>
        /// Marker values: only MarkerActive actors are matched by the Find methods.
        /// </summary>
        private const int MarkerActive = 1;
        private const int MarkerDeactivated = 2;
        private const int MarkerUnregistered = 3;

        public ActorManagerService(GameContext gameContext) : base(gameContext)
        {
        }

        public int GetId()
        {
            // Ids go up by one and are never reused here: if LastActorId is 5, this returns 6 and
            // stores 6.
            var id = _actorRegistryModel.LastActorId + 1;
            _actorRegistryModel.LastActorId = id;
            return id;
        }

        public T Create<T>(string name) where T : GameActor
        {
            var actor = _actorFactoryService.Retain<T>(name, _fieldModel.Stage);
            if (actor == null)
            {
                return null;
            }

            // Label and local transform are reset because the factory may hand back a pooled
            // instance that still carries values from earlier use.
            actor.SetLabel(LabelNone);
            actor.ResetLocal();

            var registeredActors = _actorRegistryModel.RegisteredActors;
            var actorsIndex = _actorRegistryModel.RegistryIndex;

            IIdentifiableEntity indexedActor;
            // The instance's current Id is looked up, and the indexed entry counts as this
            // registration only when its timestamp matches too; otherwise the actor gets a fresh
            // id and timestamp and is added to both the list and the index.
            actorsIndex.TryGetValue(actor.Id, out indexedActor);
            if (indexedActor == null || indexedActor.Timestamp != actor.Timestamp)
            {
                actor.SetId(GetId());
                actor.SetMarker(MarkerActive);
                actor.SetTimestamp(DateTimeUtils.GetCurrentMilliseconds());
                registeredActors.Add(actor);
                actorsIndex.Add(actor.Id, actor);
            }
            else if (indexedActor.Marker != MarkerActive)
            {
                indexedActor.SetMarker(MarkerActive);
            }
            else
            {
                // A matching entry that is already active means the same registration would be
                // created twice, so this throws.
                throw new System.Exception("Actor with same Id already exists in registry");
            }

            return actor;
        }

        public void Remove(GameActor actor, bool immediate)
        {
            if (actor == null)
            {
                return;
            }

            // Actors are collected first and unregistered only after the whole tree has been
            // walked and detached.
            var removingActors = new BetterList<GameActor>();
            var actorsQueue = new Queue<GameActor>();

            actorsQueue.Enqueue(actor);

            while (actorsQueue.Count > 0)
            {
                var remActor = actorsQueue.Dequeue();

                // Each actor is moved to the temporary removal position before it is detached.
                remActor.SetLocalPosition(ActorConfigs.RemoveActorsTempPosition);

                var container = remActor.Parent;
                if (container != null)
                {
                    // RemoveFromContainer reparents the actor to the stage and resets its Z.
                    _actorContainerService.RemoveFromContainer(container, remActor);
                }

                var children = remActor.GetChildren();
                if (children != null)
                {
                    // Takes children from the last index, queueing each one so its own children
                    // are visited later; the inner loop ends as RemoveFromContainer detaches each
                    // child from its parent.
                    while (children.size > 0)
                    {
                        var child = children[children.size - 1] as GameActor;
                        actorsQueue.Enqueue(child);
                        _actorContainerService.RemoveFromContainer(remActor, child);
                    }
                }

                // Drops bindings whose second key is this actor's label and id, then clears the
                // actor before it is queued for unregistering.
                _bindingService.RemoveBindingBySecond(remActor.Label, remActor.Id);
                remActor.Clear();
                removingActors.Add(remActor);
            }

            // Whether the actor is released to the pool now or put in the pending list depends on
            // immediate.
            for (int i = 0, cnt = removingActors.size; i < cnt; i++)
            {
                var remActor = removingActors[i];
                Unregister(remActor, immediate);
            }

            removingActors.Release();
        }

        public void RemoveByLabel(int label, bool immediate)
        {
            // FindAllByLabel returns null when no active actor has the label, which ends the call
            // early.
            var actors = FindAllByLabel(label);
            if (actors == null)
            {
                return;
            }

            for (int i = 0, cnt = actors.size; i < cnt; i++)
            {
                var actor = actors[i];
                // If two matches are parent and child, removing the parent also removes the child.
                // The child is then no longer active and is skipped when the loop reaches it.
                if (actor.Marker != MarkerActive)
                {
                    continue;
                }
                Remove(actor, immediate);
            }

            actors.Release();
        }

        public void RemoveAll(bool immediate)
        {
            var actors = _actorRegistryModel.RegisteredActors;
            if (actors == null)
            {
                return;
            }

            // Iterates the live registry; Remove does not delete registry entries, so the count
            // stays fixed and actors that are no longer active are skipped.
            for (int i = 0, cnt = actors.size; i < cnt; i++)
            {
                var actor = actors[i];
                if (actor.Marker != MarkerActive)
                {
                    continue;
                }
                Remove(actor, immediate);
            }
        }

        public GameActor FindFirstById(int id)
        {
            GameActor result = null;
            var actors = _actorRegistryModel.RegisteredActors;

            // Reads the backing buffer directly; size, not the buffer's length, limits the scan.
            var actorsArray = actors.buffer;
            for (int i = 0, cnt = actors.size; i < cnt; i++)
            {
                var actor = actorsArray[i];
                if (actor.Id == id && actor.Marker == MarkerActive)
                {
                    result = actor;
                    break;
                }
            }

            return result;
        }

        public GameActor FindFirstByLabel(int label)
        {
            GameActor result = null;
            var actors = _actorRegistryModel.RegisteredActors;

            var actorsArray = actors.buffer;
            for (int i = 0, cnt = actors.size; i < cnt; i++)
            {
                var actor = actorsArray[i];
                if (actor.Label == label && actor.Marker == MarkerActive)
                {
                    result = actor;
                    break;
                }
            }

            return result;
        }

        public BetterList<GameActor> FindAllByLabel(int label)
        {
            // The result list is allocated only on the first match, so callers get null rather
            // than an empty list.
            BetterList<GameActor> result = null;
            var actors = _actorRegistryModel.RegisteredActors;

            var actorsArray = actors.buffer;
            for (int i = 0, cnt = actors.size; i < cnt; i++)
            {
                var actor = actorsArray[i];
                if (actor.Label == label && actor.Marker == MarkerActive)
                {
                    if (result == null)
                    {
                        result = new BetterList<GameActor>();
                    }
                    result.Add(actor);
                }
            }

            return result;
        }

        public void Update()
        {
            var pending = _actorRegistryModel.PendingUnregisterActors;
            var pendingCount = pending.size;
            if (pendingCount > 0)
            {
                // For example, 10 pending actors with a share of 0.25 gives CeilToInt(2.5) = 3
                // this frame. Rounding up means at least one actor per frame whenever the share is
                // above zero.
                var removeCount = UnityEngine.Mathf.CeilToInt(pendingCount * ActorConfigs.RemoveActorsPerFramePercent);
                UnregisterPendingActors(removeCount);
            }
        }

        public void LateUpdate()
        {
        }

        public void FixedUpdate()
        {
        }

        private void Unregister(DisplayActor actor, bool immediate)
        {
            if (actor == null)
            {
                return;
            }

            // Immediate removal marks the actor unregistered and despawns it right away; otherwise
            // it is marked deactivated and left in the pending list for Update.
            if (immediate)
            {
                actor.SetMarker(MarkerUnregistered);
                _actorFactoryService.Release(actor);
            }
            else
            {
                actor.SetMarker(MarkerDeactivated);
                var pending = _actorRegistryModel.PendingUnregisterActors;
                pending.Add(actor);
            }
        }

        private void UnregisterPendingActors(int count)
        {
            var pending = _actorRegistryModel.PendingUnregisterActors;

            // Clamped so that no more actors are popped than the pending list holds.
            count = System.Math.Min(count, pending.size);

            for (int i = 0, cnt = count; i < cnt; i++)
            {
                var actor = pending.Pop();
                // Each popped actor goes through the immediate path, so it is marked unregistered
                // and returned to the pool.
                Unregister(actor, true);
            }
        }
    }
}
