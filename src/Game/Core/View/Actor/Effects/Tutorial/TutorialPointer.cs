/*
 * Tutorial effect that exposes its serialized SpriteActor pointer read-only so callers can drive
 * it.
 */
using UnityEngine;

namespace Modules.Game.Core.View.Actor.Effects.Tutorial
{
    public class TutorialPointer : Base.EffectActor
    {
        #region Tutorial Pointer Actor Fields
        
        [SerializeField] private Base.Sprites.SpriteActor _pointer;

        #endregion //============================================ Tutorial Pointer Actor Fields


        #region Tutorial Pointer Actor Propertures

        public Base.Sprites.SpriteActor Pointer => _pointer;

        #endregion //================================= Tutorial Pointer Actor Propertures
    }
}
