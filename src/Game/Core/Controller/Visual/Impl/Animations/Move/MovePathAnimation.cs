/*
 * Moves an actor through a list of local-space waypoints in a set time, using a DOTween path tween
 * that follows either a smooth curve or straight segments. Setup stores the settings, copies the
 * waypoints and returns the instance so calls can be chained. Initialize builds the tween from the
 * actor's transform, Run plays it, and Release completes and kills it before dropping the actor.
 * Setup must come before Initialize.
 */
using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Visual.Base;
using Modules.Game.Core.View.Actor.Base;
using UnityEngine;
using DG.Tweening;

namespace Modules.Game.Core.Controller.Visual.Impl.Animations.Move
{
    public class MovePathAnimation : GameAnimation
    {
        public MovePathAnimation(GameContext gameContext) : base(gameContext) { }

        //
        // Data
        //

        private GameActor _actor;

        protected Vector3[] _movePath;
        private float _moveTime;
        private Ease _moveEase;
        private AnimationCurve _moveCurve;
        private bool _useCurve;
        protected bool _smoothMove;
    
		
        //
        // Helpers
        //

        private Tween _tween;

        //
        // Setup method
        //

        public MovePathAnimation Setup(GameActor actor, Vector3[] movePath, float moveTime, Ease moveEase, AnimationCurve moveCurve, bool useCurve, bool smoothMove = true) {
            _actor = actor;

            _movePath = movePath;
            _moveTime = moveTime;
            _moveEase = moveEase;
            _moveCurve = moveCurve;
            _useCurve = useCurve;
            _smoothMove = smoothMove;

			// The waypoints go into a new array, so later edits to the caller's array do not
			// change this path; a null movePath throws here.
			int pathLength = movePath.Length;
			_movePath = new Vector3[pathLength];
			for (int i = 0; i < pathLength; i++) {
				_movePath [i] = movePath [i];

			}
			return this;
        }

        //
        // Overriding
        //

        public override bool ContainsTarget(int targetId)
        {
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
            // Kill(true) completes the path first, so a path that is cut short still leaves the
            // actor at the last waypoint.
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
            // Example: with waypoints A, B and C, _smoothMove set to true gives a Catmull-Rom
            // curve through B, while false gives two straight segments, A to B and B to C.
            PathType pType = _smoothMove ? PathType.CatmullRom : PathType.Linear;
            Tween resultTween = actorTransform.DOLocalPath(_movePath, _moveTime, pType);
            if (_useCurve)
                resultTween.SetEase(_moveCurve);
            else resultTween.SetEase(_moveEase);

            return resultTween;
        }
    }
}
