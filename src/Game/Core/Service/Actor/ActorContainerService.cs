/*
 * Attaches display actors to container actors and detaches them again. After attaching, it can
 * zero the actor's local X, Y or Z. Detaching moves the actor under the field model's stage
 * transform and resets its local Z to the default sorting layer value, so the actor stays in the
 * scene. RemoveAllFromContainer detaches the first child again and again until none are left.
 */
using Modules.Game.Core.Data.Types.Const.Layer;
using Modules.Game.Core.Controller.Visual.Base;
using Modules.Game.Core.View.Actor.Base;
using Modules.Game.Core.View.Actor.Extensions;
using Modules.Game.Core.Context;
using Modules.Game.Core.Service.Base;
using UnityEngine;

namespace Modules.Game.Core.Service.Actor
{
    public class ActorContainerService : ServiceBase
    {
        public ActorContainerService(GameContext gameContext) : base(gameContext)
        {
        }

        public void AddToContainer(DisplayActorContainer container, DisplayActor actor)
        {
            // Keeps the actor's current local position on every axis.
            AddToContainer(container, actor, false);
        }

        public void AddToContainer(DisplayActorContainer container, DisplayActor actor, bool resetLocalZ)
        {
            // Only local Z can be reset through this form; X and Y keep whatever values they had.
            AddToContainer(container, actor, false, false, resetLocalZ);
        }

        public void AddToContainer(DisplayActorContainer container, EffectAnimation animation, bool resetLocalZ)
        {
            // Attaches the animation's EffectActor rather than the animation itself, with the same
            // Z-only reset option.
            AddToContainer(container, animation.EffectActor, false, false, resetLocalZ);
        }

        public void AddToContainer(DisplayActorContainer container, DisplayActor actor, bool resetLocalX, bool resetLocalY, bool resetLocalZ)
        {
            // A null container or actor turns the call into a no-op rather than an error.
            if (container == null || actor == null)
            {
                return;
            }

            container.AddChild(actor);

            // Resets run after AddChild, so zero means the new container's origin on that axis.
            if (resetLocalX)
            {
                actor.SetLocalX(0f);
            }

            if (resetLocalY)
            {
                actor.SetLocalY(0f);
            }

            if (resetLocalZ)
            {
                actor.SetLocalZ(0f);
            }
        }

        public void RemoveFromContainer(DisplayActorContainer container, DisplayActor actor)
        {
            if (container == null || actor == null)
            {
                return;
            }

            container.RemoveChild(actor);
            // The actor moves under the stage first, then its local Z goes back to the default
            // layer value.
            ParentToStage(actor);
            actor.SetLocalZ(SortingLayers.Default);
        }

        public void RemoveAllFromContainer(DisplayActorContainer container)
        {
            if (container == null)
            {
                return;
            }

            var actors = container.GetChildren();
            if (actors == null)
            {
                return;
            }

            // Always takes index 0 and checks the size again, so each pass detaches the current
            // first child until the list reports none.
            while (actors.size > 0)
            {
                var actor = actors[0];
                RemoveFromContainer(container, actor);
            }
        }

        private void ParentToStage(DisplayActor actor)
        {
            var actorTransform = actor.GetCachedTransform();
            actorTransform.SetParent(_fieldModel.Stage);
        }
    }
}
