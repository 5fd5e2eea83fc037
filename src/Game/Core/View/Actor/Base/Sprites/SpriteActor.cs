/*
 * Wraps a SpriteRenderer on the actor and switches its material between the one it started with
 * and a serialized mask material. Masking also reaches child actors through GameActor.
 */
using UnityEngine;

namespace Modules.Game.Core.View.Actor.Base.Sprites
{
    public class SpriteActor : GameActor
    {
        #region Fields

        protected SpriteRenderer _spriteRenderer;
        /// <summary>
        /// Captured from sharedMaterial at Initialize, so unmasking restores the original material.
        /// </summary>
        protected Material _defaultMaterial;
        
        [SerializeField]
        private Material _maskMaterial;

        #endregion
        
        #region Properties

        public SpriteRenderer SpriteRenderer => _spriteRenderer;

        #endregion
        

        #region Methods

        public void SetSprite(Sprite sprite)
        {
            if (_spriteRenderer == null)
            {
                return;
            }

            _spriteRenderer.sprite = sprite;
        }
        
        public override void SetColor(Color color)
        {
            if (_spriteRenderer == null)
            {
                return;
            }

            _spriteRenderer.color = color;
        }

        /// <summary>
        /// Swaps the material, then lets GameActor pass the flag to child GameActors.
        /// _spriteRenderer must be set, which holds only between Initialize and Release.
        /// </summary>
        public override void SetMask(bool isMasked)
        {
            _spriteRenderer.material = isMasked ? _maskMaterial : _defaultMaterial;
            
            base.SetMask(isMasked);
        }

        protected override void Initialize()
        {
            base.Initialize();
            _spriteRenderer = GetComponent<SpriteRenderer>();
            _defaultMaterial = _spriteRenderer.sharedMaterial;
            // Ensures each use starts unmasked.
            SetMask(false);
        }

        protected override void Release()
        {
            // The reset runs before the renderer reference is cleared, because SetMask needs that
            // reference.
            SetMask(false);
            _defaultMaterial = null;
            _spriteRenderer = null;
            
            base.Release();
        }

        #endregion
    }
}
