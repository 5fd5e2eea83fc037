/*
 * Plays a swap move for one actor: a local-position move and, at the same time, a scale pulse that
 * grows by a factor and returns. Setup stores both sets of settings. Initialize reads the actor's
 * current scale, works out the peak of the pulse and builds both tweens. Run starts the two tweens
 * together, and Release completes and kills each one before dropping the actor. The two tweens are
 * independent, so the move lasts _moveTime and the pulse lasts twice _scaleTime.
 */
using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Visual.Base.Timeline;
using Modules.Game.Core.View.Actor.Base;
using UnityEngine;
using DG.Tweening;

namespace Modules.Game.Core.Controller.Visual.Impl.Animations.Swap.Correct
{
    public class CorrectSwapMoveAnimation : AnimationTimeline
    {
        public CorrectSwapMoveAnimation(GameContext gameContext) : base(gameContext) { }

        //
        // Data
        //

        private GameActor _actor;

        private Vector3 _movePosition;
        private float _moveTime;
        private Ease _moveEase;

        private float _scaleTime;
        /// <summary>
        /// Multiplier applied to each axis of the actor's scale at Initialize; it is not an
        /// absolute scale.
        /// </summary>
        private Vector3 _scaleFactor;
        private Ease _scaleEase;

        private Tween[] _tweens;

        //
        // Setup method
        //

        public void Setup(GameActor actor, 
                          Vector3 movePosition, float moveTime, Ease moveEase, 
                          float scaleTime, Vector3 scaleFactor, Ease scaleEase)
        {
            _actor = actor;

            _movePosition = movePosition;
            _moveTime = moveTime;
            _moveEase = moveEase;

            _scaleTime = scaleTime;
            _scaleFactor = scaleFactor;
            _scaleEase = scaleEase;
        }

        //
        // Stage methods
        //

        protected override void Initialize()
        {
            base.Initialize();

            Vector3 actorScale = _actor.GetScale();
            // Each axis is multiplied separately. Example: a current scale of (1, 1, 1) with a
            // factor of (1.2, 1.2, 1) gives a peak of (1.2, 1.2, 1).
            Vector3 destinationScale = new Vector3(actorScale.x * _scaleFactor.x, actorScale.y * _scaleFactor.y, actorScale.z * _scaleFactor.z);
            _tweens = Construct(destinationScale);
        }

        protected override void Run()
        {
            // _tweens is null before Initialize and after Release, so Run does nothing at those
            // times.
            if (_tweens != null)
            {
                for (int i = 0, count = _tweens.Length; i < count; i++)
                {
                    Tween tween = _tweens[i];
                    tween.Play();
                }
            }
        }

        protected override void Release()
        {
            if (_tweens != null)
            {
                for (int i = 0, count = _tweens.Length; i < count; i++)
                {
                    Tween tween = _tweens[i];
                    // Kill(true) completes each tween first, so the actor lands on _movePosition
                    // even when the animation is cut short.
                    tween.Kill(true);
                }
            }
            _tweens = null;

            _actor = null;

            base.Release();
        }

        //
        // Building method
        //

        private Tween[] Construct(Vector3 targetScale)
        {
            Transform actorTransform = _actor.GetCachedTransform();

            Tween moveTween = actorTransform.DOLocalMove(_movePosition, _moveTime);
            moveTween.SetEase(_moveEase);

            Tween scaleTween = actorTransform.DOScale(targetScale, _scaleTime);
            scaleTween.SetEase(_scaleEase);
            // Two Yoyo loops go out to the peak and back, so the pulse lasts 2 × _scaleTime; a
            // _scaleTime of 0.1 gives 0.2.
            scaleTween.SetLoops(2, LoopType.Yoyo);

            Tween[] swapTweens = { moveTween, scaleTween };
            return swapTweens;
        }
    }
}
