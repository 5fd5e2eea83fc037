/*
 * Bounces an actor: it rises by a set height in local Y, then drops back to the Y it had when the
 * animation was initialized. Two DOTween tweens are built in Initialize and played together in
 * Run, with the second delayed by the rise time. Release kills them with completion. The timeline
 * base receives no entries here, so completion follows only the base time check.
 */
using Modules.Game.Core.Controller.Visual.Base;
using Modules.Game.Core.Controller.Visual.Base.Types;
using Modules.Game.Core.Controller.Visual.Base.Timeline;
using Modules.Game.Core.Context;
using Modules.Game.Core.View.Actor.Base;
using UnityEngine;
using DG.Tweening;

// ReSharper disable once CheckNamespace
namespace Modules.Game.Core.Controller.Visual.Impl.Animations.Bounce
{
    public class BounceAnimation : AnimationTimeline, ITargetableAnimation
    {
        private GameActor   _actor;
        private float       _bounceUpTime;
        private Ease        _bounceUpEase;
        private float       _bounceDownTime;
        private Ease        _bounceDownEase;
        private float       _bounceHeight;

        /// <summary>
        /// Holds the rise tween, then the fall tween; it is null before Initialize and after
        /// Release.
        /// </summary>
        private Tween[] _tweens;

        public BounceAnimation(GameContext gameContext) : base(gameContext)
        {
        }

        public void Setup
        (
            GameActor actor, float bounceUpTime, Ease bounceUpEase, float bounceDownTime,
            Ease bounceDownEase, float bounceHeight
        )
        {
            _actor           = actor;
            _bounceUpTime    = bounceUpTime;
            _bounceUpEase    = bounceUpEase;
            _bounceDownTime  = bounceDownTime;
            _bounceDownEase  = bounceDownEase;
            _bounceHeight    = bounceHeight;
        }

        public bool ContainsTarget(int targetId)
        {
            // Matching is by the bounced actor's Id; without an actor, nothing matches.
            if(_actor == null) return false;

            return _actor.Id == targetId;
        }
        
        protected override void Initialize()
        {
            base.Initialize();

            _tweens = Construct();
        }

        protected override void Run()
        {
            if (_tweens != null)
            {
                for (int i = 0, count = _tweens.Length; i < count; i++)
                {
                    var tween = _tweens[i];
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
                    var tween = _tweens[i];
                    // Kill(true) completes each tween before killing it, so the actor ends at its
                    // original Y even when released mid-bounce.
                    tween.Kill(true);
                }
            }

            _tweens = null;
            _actor = null;
            base.Release();
        }

        private Tween[] Construct()
        {
            // Get local position bounce body.
            Vector3 localPosition = _actor.GetLocalPosition();
            Transform cachedTransform   = _actor.GetCachedTransform();

            float currentY = localPosition.y;
            // Example: a local Y of 2 with _bounceHeight 0.5 gives a peak of 2.5, and the fall
            // returns to 2.
            float bounceUpY = currentY + _bounceHeight;
            
            // New position is Y at highest point.
            var bounceUp = cachedTransform.DOLocalMoveY(bounceUpY, _bounceUpTime).SetEase(_bounceUpEase);
            
            // After the bounce up, move the body back to its original Y.
            var bounceDown = cachedTransform.DOLocalMoveY(currentY, _bounceDownTime).SetDelay(_bounceUpTime).SetEase(_bounceDownEase);

            // Run starts both tweens together. The fall's delay of _bounceUpTime makes it begin as
            // the rise ends, so the whole bounce lasts _bounceUpTime + _bounceDownTime.
            return new[] {bounceUp, bounceDown};
        }
    }
}
