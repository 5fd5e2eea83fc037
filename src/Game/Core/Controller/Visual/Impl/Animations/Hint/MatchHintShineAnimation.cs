/*
 * Shows a moving shine on a sprite as a match hint by swapping in a mask material and sliding the
 * mask texture's offset over time. Initialize remembers the renderer's original shared material
 * and installs the HintShine material. Run sets the mask tiling, the start offset and the sprite's
 * atlas rectangle. TickEnter moves the offset each frame, and Release resets the mask and restores
 * the original material.
 */
using Modules.Game.Core.Controller.Visual.Base;
using Modules.Game.Core.Context;
using Modules.Game.Core.Data.Types.Const.Assets;
using Modules.Game.Core.View.Actor.Base;
using Modules.Game.Core.View.Actor.Base.Sprites;
using Modules.Game.Core.View.Actor.Effects.Booster;
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace Modules.Game.Core.Controller.Visual.Impl.Animations.Hint
{
    public class MatchHintShineAnimation : GameAnimation
    {
        private SpriteActor  _actor;
        private VFXBBoosterActor  _actorBomb;
        
        private Vector2 _startTiling;
        private Vector2 _startOffset;
        private Vector2 _endOffset;
        private Vector2 _offsetSpeed;
        
        private SpriteRenderer _spriteRenderer;

        private Material _sharedMaterial;
        private Material _material;
        
        private Vector2 _offset;

        public MatchHintShineAnimation(GameContext gameContext) : base(gameContext)
        {
        }

        public void Setup
        (
            SpriteActor actor, Vector2 startTiling, Vector2 startOffset, Vector2 endOffset,
            Vector2 offsetSpeed, VFXBBoosterActor actorBomb = null
        )
        {
            _actor        = actor;
            _actorBomb     = actorBomb;
            _startTiling  = startTiling;
            _startOffset  = startOffset;
            _endOffset    = endOffset;
            _offsetSpeed  = offsetSpeed;
        }

        protected override void Initialize()
        {
            base.Initialize();
            
            if (_actor == null) _spriteRenderer = _actorBomb.SpriteRenderer;
            else{_spriteRenderer = _actor.SpriteRenderer;}
            
            _sharedMaterial = _spriteRenderer.sharedMaterial;

            _spriteRenderer.sharedMaterial = _assetLibraryService.GetMaterial(MaterialLibrary.HintShine);
            
            // Read after the swap, so the per-renderer instance is made from HintShine and
            // properties set on it leave the library material untouched.
            _material = _spriteRenderer.material;

            _offset = _startOffset;
        }

        protected override void Run()
        {
            _material.SetTextureScale("_Mask", _startTiling);
            _material.SetTextureOffset("_Mask", _offset);

            var sprite      = _spriteRenderer.sprite;
            var texture     = sprite.texture;
            var textureRect = sprite.textureRect;

            // Normalizes the sprite's rect within its texture to 0..1. A rect at x 256 with width
            // 128 in a 1024-wide texture gives 0.25 and 0.125.
            var atlasedRect = new Vector4
            (
                textureRect.x / texture.width,
                textureRect.y / texture.height,
                textureRect.width / texture.width,
                textureRect.height / texture.height
            );

            if (_material.HasProperty("_AtlasedRect"))
            {
                _material.SetVector("_AtlasedRect", atlasedRect);
            }
        }

        public override bool ContainsTarget(int targetId)
        {
            // Only _actor is matched; a hint running on the bomb actor alone never matches a
            // target Id.
            if(_actor == null) return false;

            return _actor.Id == targetId;
        }

        protected override void Release()
        {
            // The mask is cleared on the instance before the renderer gets its original material
            // back.
            _material.SetTextureScale("_Mask", Vector2.zero);
            _material.SetTextureOffset("_Mask", Vector2.zero);
            
            _spriteRenderer.material = _sharedMaterial;

            _spriteRenderer = null;

            _sharedMaterial = null;
            _material       = null;

            _actor       = null;
            _actorBomb = null;

            base.Release();
        }

        protected override void TickEnter(float deltaTime)
        {
            base.TickEnter(deltaTime);

            // Lerp clamps its factor at 1, so with _offsetSpeed.x 0.5 the x offset reaches
            // _endOffset.x after 2 seconds of elapsed time and stays there. Each axis has its own
            // speed.
            _offset.x = Mathf.Lerp(_startOffset.x, _endOffset.x, _elapsedTime * _offsetSpeed.x);
            _offset.y = Mathf.Lerp(_startOffset.y, _endOffset.y, _elapsedTime * _offsetSpeed.y);

            _material.SetTextureOffset("_Mask", _offset);
        }
    }
}
