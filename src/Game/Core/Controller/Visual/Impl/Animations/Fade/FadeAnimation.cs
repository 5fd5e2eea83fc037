/*
 * Fades a sprite actor's material alpha from one value to another with an eased DOTween tween.
 * Initialize takes the renderer's material, forces its alpha to the start value and builds the
 * tween. Run plays it, and Release kills it with completion so the alpha lands on the target
 * value.
 */
using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Visual.Base;
using Modules.Game.Core.Controller.Visual.Base.Types;
using Modules.Game.Core.View.Actor.Base;
using Modules.Game.Core.View.Actor.Base.Sprites;
using UnityEngine;
using DG.Tweening;

// ReSharper disable once CheckNamespace
namespace Modules.Game.Core.Controller.Visual.Impl.Animations.Fade
{
    public class FadeAnimation : GameAnimation
    {
        private SpriteActor             _actor;
        private float                   _fadeFrom;
        private float                   _fadeTo;
        private float                   _fadeTime;
        private Ease                    _fadeEase;
        
        private SpriteRenderer          _renderer;
        private Material                _material;
        private Tween                   _tween;

        public FadeAnimation(GameContext gameContext) : base(gameContext)
        {
        }

        public void Setup
        (
            SpriteActor actor, float fadeFrom, float fadeTo, float fadeTime, Ease fadeEase
        )
        {
            _actor    = actor;
            _fadeFrom = fadeFrom;
            _fadeTo   = fadeTo;
            _fadeTime = fadeTime;
            _fadeEase = fadeEase;
        }

        public override bool ContainsTarget(int targetId)
        {
            if(_actor == null) return false;

            return _actor.Id == targetId;
        }
        
        protected override void Initialize()
        {
            base.Initialize();

            _renderer = _actor.SpriteRenderer;
            // Reading SpriteRenderer.material gives this renderer its own material instance, so
            // the fade does not change other renderers that share the original.
            _material = _renderer.material;

            // Setup starting alpha before fading
            Color fadeColor = _material.color;
            fadeColor.a    = _fadeFrom;
            _material.color = fadeColor;

            // The tween is created after the start alpha is written, so it always begins from
            // _fadeFrom, for example going from 1 down to _fadeTo 0 over _fadeTime.
            _tween = Construct();
        }

        protected override void Run()
        {
            _tween?.Play();
        }

        protected override void Release()
        {
            // Kill(true) completes the tween first, leaving the alpha at _fadeTo.
            _tween?.Kill(true);

            _tween = null;
            _renderer = null;
            _material = null;
            _actor = null;
            base.Release();
        }

        private Tween Construct()
        {
            Tween tween = _material.DOFade(_fadeTo, _fadeTime)
                .SetEase(_fadeEase);

            return tween;
        }
    } 
}
