/*
 * Destruction effect for a gem's bottom layer that shows a given sprite's texture on a mesh.
 */
using UnityEngine;

namespace Modules.Game.Core.View.Actor.Effects.Gem
{
    public class GemBottomDestructionActor : Base.EffectActor
    {
        #region Gem Bottom Destruction Actor Fields

        [SerializeField] private MeshRenderer _bottomTexture;

        #endregion //================================================= Gem Bottom Destruction Actor Fields


        #region Public Functions

        public void SetTexture(Sprite grab)
        {
            // Renderer.material gives this renderer its own material instance. Sprite.texture is
            // the sprite's whole source texture, so an atlas sprite puts the full atlas here.
            _bottomTexture.material.mainTexture = grab.texture;
        }

        #endregion //=========================================================================== Public Functions
    }
}
