/*
 * Wobbles an actor around its local Z axis as a match hint: it turns by the given angle and back,
 * then makes the same turn the other way and back. Two DOTween tweens are built in Initialize on
 * the actor's transform, or on the bomb actor's transform when no actor is given. Run plays both
 * at once, and the second waits until the first has finished.
 */
using Modules.Game.Core.Controller.Visual.Base;
using Modules.Game.Core.Controller.Visual.Base.Timeline;
using Modules.Game.Core.Context;
using Modules.Game.Core.View.Actor.Base;
using Modules.Game.Core.View.Actor.Base.Sprites;
using Modules.Game.Core.View.Actor.Effects.Booster;
using UnityEngine;
using DG.Tweening;

// ReSharper disable once CheckNamespace
namespace Modules.Game.Core.Controller.Visual.Impl.Animations.Hint
{
    public class MatchHintShakeAnimation : GameAnimation
    {
        private GameActor _actor;
        /// <summary>
        /// Used as the rotation source only when _actor is null; ContainsTarget never matches it.
        /// </summary>
        private VFXBBoosterActor _actorBomb;

        private float _rotationTime;
        private float _rotationAngle;
        private Ease  _rotationEase;
        
        private Tween[]  _tweens;

        public MatchHintShakeAnimation(GameContext gameContext) : base(gameContext)
        {
        }

        public void Setup
        (
            GameActor actor, float rotationTime, float rotationAngle, Ease rotationEase, VFXBBoosterActor actorBomb = null
        )
        {
            _actor         = actor;
            _actorBomb     = actorBomb;
            _rotationTime  = rotationTime;
            _rotationAngle = rotationAngle;
            _rotationEase  = rotationEase;
        }
        
        public override bool ContainsTarget(int targetId)
        {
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
                    // Kill(true) completes the tween, and with two yoyo loops this leaves the
                    // actor at its original rotation.
                    tween.Kill(true);
                }
            }

            _tweens = null;
            _actor = null;
            base.Release();
        }

        private Tween[] Construct()
        {
            Transform cachedTransform = null;
            if (_actor == null) cachedTransform = _actorBomb.GetCachedTransform();
            else { cachedTransform = _actor.GetCachedTransform(); }
            
            // LocalAxisAdd rotates relative to the current angle, and two Yoyo loops go out and
            // back, so each tween ends where it began.
            Tween tweenRotateClockwise = cachedTransform
                .DOLocalRotate(new Vector3(0, 0, _rotationAngle), _rotationTime, RotateMode.LocalAxisAdd)
                .SetDelay(0)
                .SetEase(_rotationEase)
                .SetLoops(2, LoopType.Yoyo);

            // Trace with _rotationTime 0.1 and _rotationAngle 10: +10° at 0.1 s, back to 0 at 0.2
            // s, -10° at 0.3 s and 0 again at 0.4 s.
            float counterClockwiseDelay = _rotationTime * 2;
            Tween tweenRotateCounterClockwise = cachedTransform
                .DOLocalRotate(new Vector3(0, 0, -_rotationAngle), _rotationTime, RotateMode.LocalAxisAdd)
                .SetDelay(counterClockwiseDelay)
                .SetEase(_rotationEase)
                .SetLoops(2, LoopType.Yoyo);

            return new[] {tweenRotateClockwise, tweenRotateCounterClockwise};
        }
    }
}
