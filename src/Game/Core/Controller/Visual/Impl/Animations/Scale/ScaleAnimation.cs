/*
 * Tweens one actor's scale to an absolute target over a set time with a chosen ease. Setup stores
 * the values, and Initialize builds the DOTween scale tween from the actor's cached transform. Run
 * plays the tween, and Release completes and kills it before dropping the actor. Setup has to come
 * before Initialize.
 */
using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Visual.Base;
using Modules.Game.Core.View.Actor.Base;
using UnityEngine;
using DG.Tweening;

namespace Modules.Game.Core.Controller.Visual.Impl.Animations.Scale
{
    public class ScaleAnimation : GameAnimation
    {
        public ScaleAnimation(GameContext gameContext) : base(gameContext) { }

        //
        // Data
        //

        private GameActor _actor;

        /// <summary>
        /// This is the final scale, not a multiplier: (2,2,2) doubles an actor at scale 1 but
        /// leaves an actor already at 2 unchanged.
        /// </summary>
        private Vector3 _toScale;
        private float _scaleTime;
        private Ease _scaleEase;

        //
        // Helpers
        //

        private Tween _tween;

        //
        // Setup method
        //

        public void Setup(GameActor actor, Vector3 toScale, float scaleTime, Ease scaleEase)
        {
            _actor = actor;

            _toScale = toScale;
            _scaleTime = scaleTime;
            _scaleEase = scaleEase;
        }

        //
        // Overriding
        //

        public override bool ContainsTarget(int targetId)
        {
            // No actor is set before Setup or after Release, so no id matches.
            if (_actor == null) return false;

            return _actor.Id == targetId;
        }

        //
        // Stage methods
        //

        protected override void Initialize()
        {
            base.Initialize();
            _tween = Construct();
        }

        protected override void Run()
        {
            if (_tween != null)
                _tween.Play();
        }

        protected override void Release()
        {
            // Kill(true) completes the tween first, so the actor ends at _toScale even when the
            // tween is cut short.
            if (_tween != null)
                _tween.Kill(true);
            _tween = null;

            _actor = null;

            base.Release();
        }

        //
        // Constructing method
        //

        private Tween Construct()
        {
            Transform actorTransform = _actor.GetCachedTransform();
            Tween resultTween = actorTransform.DOScale(_toScale, _scaleTime);
            resultTween.SetEase(_scaleEase);
            
            return resultTween;
        }
    }
}
