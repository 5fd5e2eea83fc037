/*
 * Sets or shifts single local coordinates of an actor's cached transform, rebuilding localPosition
 * from the current values of the axes left alone.
 */
using Common.Extensions;
using Modules.Game.Core.View.Actor.Base;
using UnityEngine;

namespace Modules.Game.Core.View.Actor.Extensions
{
    /// <summary>
    /// Moves an actor's transform along single local axes, keeping the others.
    /// </summary>
    public static class DisplayActorExtensions
    {
        public static void SetLocalX(this DisplayActor actor, float x)
        {
            Transform t = actor.GetCachedTransform();
            t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z);
        }

        public static void SetLocalY(this DisplayActor actor, float y)
        {
            Transform t = actor.GetCachedTransform();
            t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z);
        }

        public static void SetLocalZ(this DisplayActor actor, float z)
        {
            Transform t = actor.GetCachedTransform();
            t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, z);
        }

        public static void SetLocalXY(this DisplayActor actor, float x, float y)
        {
            Transform t = actor.GetCachedTransform();
            t.localPosition = new Vector3(x, y, t.localPosition.z);
        }

        /// <summary>
        /// Translate with no Space argument moves in the transform's own space, so a rotated actor
        /// moves along its rotated up axis, by an offset rather than to y.
        /// </summary>
        public static void TranslateY(this DisplayActor actor, float y)
        {
            actor.GetCachedTransform().Translate(new Vector3(0f, y, 0f));
        }

        public static void ResetLocal(this DisplayActor actor)
        {
            // Delegates to a Transform extension from Common.Extensions.
            actor.GetCachedTransform().ResetLocal();
        }
    }
}
