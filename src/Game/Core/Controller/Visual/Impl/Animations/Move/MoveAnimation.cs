/*
 * Moves one game actor's local position to a target point over a set time, using a DOTween tween.
 * Setup stores the actor and the motion settings. Initialize builds the tween from the actor's
 * transform, Run plays it, and Release completes and kills it, then drops the actor. Setup must
 * come before Initialize.
 */
using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Visual.Base;
using Modules.Game.Core.View.Actor.Base;
using UnityEngine;
using DG.Tweening;

namespace Modules.Game.Core.Controller.Visual.Impl.Animations.Move
{
    public class MoveAnimation : GameAnimation
    {
        public MoveAnimation(GameContext gameContext) : base(gameContext) { }

        //
        // Data
        //

        private GameActor _actor;

        /// <summary>
        /// Target in the parent's local space, since the tween uses DOLocalMove.
        /// </summary>
        private Vector3 _movePosition;
        private float _moveTime;
        private Ease _moveEase;
        private AnimationCurve _moveCurve;
        /// <summary>
        /// When true, _moveCurve is the easing and _moveEase is ignored; when false, the curve is
        /// ignored.
        /// </summary>
        private bool _useCurve;
        
        //
        // Helpers
        //

        private Tween _tween;

        //
        // Setup method
        //

        public void Setup(GameActor actor, Vector3 movePosition, float moveTime, Ease moveEase, AnimationCurve moveCurve = null, bool useCurve = false)
        {
            _actor = actor;

            _movePosition = movePosition;
            _moveTime = moveTime;
            _moveEase = moveEase;
            _moveCurve = moveCurve;
            _useCurve = useCurve;
        }

        //
        // Overriding
        //

        public override bool ContainsTarget(int targetId)
        {
            // Before Setup or after Release there is no actor, so no id matches.
            if (_actor == null) return false;

            return _actor.Id == targetId;
        }

        //
        // Stage methods
        //

        protected override void Initialize()
        {
            base.Initialize();
            // The move starts from wherever the transform is now, not where it was at Setup.
            _tween = Construct();
        }

        protected override void Run()
        {
            if (_tween != null)
                _tween.Play();
        }

        protected override void Release()
        {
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
            Tween resultTween = actorTransform.DOLocalMove(_movePosition, _moveTime);
            if (_useCurve)
                resultTween.SetEase(_moveCurve);
            else resultTween.SetEase(_moveEase);

            return resultTween;
        }
    }
}
