/*
 * Builds preconfigured animation objects for board actors, effects and the tutorial pointer, and
 * never starts them. Each factory creates the animation with the game context and takes a fresh id
 * from the animation manager's GetId. It then sets the overall duration and calls Setup with the
 * motion parameters, and the caller decides when to start the result. The generic move, path, fade
 * and scale factories take explicit timing. The task-specific ones fill that timing from fixed
 * values or AnimationConfigs constants, and many of them delegate to the generic factories, so id
 * and duration handling stays in one place.
 */
using DG.Tweening;
using Modules.Game.Core.Controller.Task.Base;
using Modules.Game.Core.Controller.Visual.Base;
using Modules.Game.Core.Controller.Visual.Base.Timeline;
using Modules.Game.Core.Controller.Visual.Impl.Animations.Bounce;
using Modules.Game.Core.Controller.Visual.Impl.Animations.Fade;
using Modules.Game.Core.Controller.Visual.Impl.Animations.Hint;
using Modules.Game.Core.Controller.Visual.Impl.Animations.Move;
using Modules.Game.Core.Controller.Visual.Impl.Animations.Scale;
using Modules.Game.Core.Controller.Visual.Impl.Animations.Swap.Correct;
using Modules.Game.Core.Controller.Visual.Impl.Animations.Swap.Types;
using Modules.Game.Core.Context;
using Modules.Game.Core.Data.Types.Const.Animation;
using Modules.Game.Core.Service.Base;
using Modules.Game.Core.View.Actor.Base;
using Modules.Game.Core.View.Actor.Base.Sprites;
using Modules.Game.Core.View.Actor.Effects.Booster;
using Modules.Game.Core.View.Actor.Effects.Tutorial;
using UnityEngine;

namespace Modules.Game.Core.Service.Animation
{
    public class AnimationProviderService : ServiceBase
    {
        public AnimationProviderService(GameContext gameContext) : base(gameContext) { }

        public AnimationTimeline GetTimeline()
        {
            // The timeline is only given an id here; it gets no duration or setup.
            AnimationTimeline timeline = new AnimationTimeline(_gameContext);

            timeline.SetId(_animationManagerService.GetId());

            return timeline;
        }
        
        public MovePathAnimation GetMovePathAnimation(GameActor actor, Vector3[] movePath, 
            float duration, Ease ease, bool smoothMove)
        {
            MovePathAnimation animation = new MovePathAnimation(_gameContext);

            // The id is taken at creation, so ids follow creation order, not start order. The
            // duration goes both to SetDuration and to Setup.
            animation.SetId(_animationManagerService.GetId());
            animation.SetDuration(duration);
            
            // The smooth flag is passed through as the last argument. The two arguments before it
            // are fixed to null and false for every path animation built here.
            animation.Setup(actor, movePath, duration, ease, null, false, smoothMove);

            return animation;
        }

        public MoveAnimation GetMoveAnimation(GameActor actor, Vector3 movePosition,
            float duration, Ease ease)
        {
            MoveAnimation animation = new MoveAnimation(_gameContext);

            animation.SetId(_animationManagerService.GetId());
            animation.SetDuration(duration);

            animation.Setup(actor, movePosition, duration, ease);

            return animation;
        }

        public FadeAnimation GetFadeAnimation(SpriteActor spriteActor, float fadeFrom, float fadeTo,
            float duration, Ease ease)
        {
            FadeAnimation animation = new FadeAnimation(_gameContext);

            animation.SetId(_animationManagerService.GetId());
            animation.SetDuration(duration);

            // The sprite actor, the from and to values, the duration and the ease are passed to
            // Setup unchanged.
            animation.Setup(spriteActor, fadeFrom, fadeTo, duration, ease);
            
            return animation;
        }

        public ScaleAnimation GetScaleAnimation(GameActor actor, Vector3 scale, 
            float duration, Ease ease)
        {
            ScaleAnimation animation = new ScaleAnimation(_gameContext);

            animation.SetId(_animationManagerService.GetId());
            animation.SetDuration(duration);

            // The target scale is passed as an absolute Vector3, not as a factor.
            animation.Setup(actor, scale, duration, ease);

            return animation;
        }

        #region Tasks

        public FadeAnimation GetTutorialHintFadeInAnimation(TutorialPointer tutorialPointer)
        {
            // Fades the pointer's Pointer sprite from 0 to 1 over 0.25 seconds with linear easing.
            float fadeDuration = 0.25f;
            Ease fadeEase = Ease.Linear;

            FadeAnimation animation = GetFadeAnimation(tutorialPointer.Pointer,
                0, 1f, fadeDuration, fadeEase);
            
            return animation;
        }
        
        public FadeAnimation GetTutorialHintFadeOutAnimation(TutorialPointer tutorialPointer)
        {
            // Mirrors the fade-in with 1 to 0 over the same 0.25 seconds, so showing and hiding
            // take equal time.
            float fadeDuration = 0.25f;
            Ease fadeEase = Ease.Linear;

            FadeAnimation animation = GetFadeAnimation(tutorialPointer.Pointer,
                1f, 0, fadeDuration, fadeEase);
            
            return animation;
        }
        
        public MoveAnimation GetTutorialHintMoveAnimation(TutorialPointer tutorialPointer, Vector3 toPosition)
        {
            // Moves the whole TutorialPointer actor, not its Pointer sprite, over 1 second with
            // InOutQuad easing.
            float moveDuration = 1f;
            Ease ease = Ease.InOutQuad;
            
            MoveAnimation animation = GetMoveAnimation(tutorialPointer, toPosition, moveDuration, ease);

            return animation;
        }
        
        // Falling Bounce Animation
        
        public BounceAnimation GetFallingBounceAnimation(GameActor actor, float bounceHeight)
        {
            BounceAnimation fallingBounceAnimation = new BounceAnimation(_gameContext);

            fallingBounceAnimation.SetId(_animationManagerService.GetId());
            // This is the only factory here that sets a label, so StopByLabel with
            // LABEL_FALLING_BOUNCE stops every falling bounce at once. The overall duration comes
            // from its own constant, separate from the up and down phase times given to Setup.
            fallingBounceAnimation.SetLabel(LabelType.LABEL_FALLING_BOUNCE);
            fallingBounceAnimation.SetDuration(AnimationConfigs.FallingBounceDuration);

            fallingBounceAnimation.Setup(actor, AnimationConfigs.FallingBounceUpTime, AnimationConfigs.FallingBounceUpEase,
                AnimationConfigs.FallingBounceDownTime, AnimationConfigs.FallingBounceDownEase, bounceHeight);

            return fallingBounceAnimation;
        }
        
        // Corrected Swap Animation
        
        public CorrectSwapMoveAnimation GetCorrectSwapMoveAnimation(GameActor actor, SwapMovePriority priority, 
            Vector3 movePosition)
        {
            CorrectSwapMoveAnimation correctSwapMoveAnimation = new CorrectSwapMoveAnimation(_gameContext);

            correctSwapMoveAnimation.SetId(_animationManagerService.GetId());
            correctSwapMoveAnimation.SetDuration(AnimationConfigs.CorrectSwapMoveDuration);

            // Primary gets the scale-up factor and Secondary the scale-down factor. Any other
            // priority keeps Vector3.one.
            Vector3 scaleFactor = Vector3.one;
            switch (priority)
            {
                case SwapMovePriority.Primary:
                    scaleFactor = AnimationConfigs.CorrectSwapScaleUpFactor;
                    break;
                case SwapMovePriority.Secondary:
                    scaleFactor = AnimationConfigs.CorrectSwapScaleDownFactor;
                    break;
            }
            
            correctSwapMoveAnimation.Setup(actor, movePosition, AnimationConfigs.CorrectSwapMoveTime, 
                AnimationConfigs.CorrectSwapMoveEase, AnimationConfigs.CorrectSwapScaleTime, scaleFactor, 
                AnimationConfigs.CorrectSwapScaleEase);

            return correctSwapMoveAnimation;
        }
        
        // Boer Animation

        public MoveAnimation GetBoerMoveAnimation(EffectActor actor, Vector3 movePosition)
        {
            // Time and ease come only from the Boer constants, so the caller chooses just the
            // actor and the destination.
            MoveAnimation animation = GetMoveAnimation(actor, movePosition, 
                AnimationConfigs.BoerMoveTime, AnimationConfigs.BoerMoveEase);
            
            return animation;
        }
        
        // Swap Two Animation

        public MoveAnimation GetSwapTwoMoveAnimation(EffectActor actor, Vector3 movePosition)
        {
            // The move time is zero with linear easing, so the overall duration set on the
            // animation is zero as well.
            MoveAnimation animation = GetMoveAnimation(actor, movePosition, 
                0f, Ease.Linear);
            
            return animation;
        }
        
        // Shuffle Animation
        
        public MoveAnimation GetShuffleForwardPhaseMoveAnimation(GameActor actor, Vector3 movePosition)
        {
            // The forward phase reads the ShufflePowerupPhase constants, while the backward phase
            // below reads the ShuffleBackwardPhase ones.
            MoveAnimation animation = GetMoveAnimation(actor, movePosition, 
                AnimationConfigs.ShufflePowerupPhaseMoveTime, AnimationConfigs.ShufflePowerupPhaseMoveEase);
            
            return animation;
        }
        
        public MoveAnimation GetShuffleBackwardPhaseMoveAnimation(GameActor actor, Vector3 movePosition)
        {
            MoveAnimation animation = GetMoveAnimation(actor, movePosition, 
                AnimationConfigs.ShuffleBackwardPhaseMoveTime, AnimationConfigs.ShuffleBackwardPhaseMoveEase);

            return animation;
        }
        
        public MovePathAnimation GetShuffleMovePathAnimation(GameActor actor, Vector3[] movePath)
        {
            // Built with the same duration, ease and smooth flag as
            // GetShufflePowerupMovePathAnimation, so both give the same timing.
            MovePathAnimation animation = GetMovePathAnimation(actor, movePath, 
                AnimationConfigs.ShufflePowerupForwardMoveDuration, AnimationConfigs.ShufflePowerupMoveEase, true);
            
            return animation;
        }
        
        public MovePathAnimation GetShufflePowerupMovePathAnimation(GameActor actor, Vector3[] movePath)
        {
            MovePathAnimation animation = GetMovePathAnimation(actor, movePath, 
                AnimationConfigs.ShufflePowerupForwardMoveDuration, AnimationConfigs.ShufflePowerupMoveEase, true);
            
            return animation;
        }
        
		// BFG Case Animation
        
        public MoveAnimation GetBFGCaseForwardMoveAnimation(GameActor actor, Vector3 movePosition)
        {
            // The forward and backward BFG moves each use their own duration and ease constants.
            MoveAnimation animation = GetMoveAnimation(actor, movePosition, 
                AnimationConfigs.BFGCaseForwardMoveDuration, AnimationConfigs.BFGCaseForwardMoveEase);
            return animation;
        }
        
        public MoveAnimation GetBFGCaseBackwardMoveAnimation(GameActor actor, Vector3 movePosition)
        {
            MoveAnimation animation = GetMoveAnimation(actor, movePosition, 
                AnimationConfigs.BFGCaseBackwardMoveDuration, AnimationConfigs.BFGCaseBackwardMoveEase);
            return animation;
        }
        
        // Match Hint Animation

        public MatchHintShakeAnimation GetMatchHintShakeAnimation(GameActor actor)
        {
            MatchHintShakeAnimation animation = new MatchHintShakeAnimation(_gameContext);
            
            animation.SetId(_animationManagerService.GetId());
            animation.SetDuration(AnimationConfigs.MatchHintShakeDuration);

            // Setup gets the actor and a null booster. The bomb variant below swaps these, so each
            // shake has exactly one target set.
            animation.Setup(actor, AnimationConfigs.MatchHintShakeRotationTime, AnimationConfigs.MatchHintShakeRotationAngle,
                AnimationConfigs.MatchHintShakeRotationEase, null);

            return animation;
        }

        public MatchHintShakeAnimation GetMatchHintShakeAnimationBomb(VFXBBoosterActor actor)
        {
            MatchHintShakeAnimation animation = new MatchHintShakeAnimation(_gameContext);
            
            animation.SetId(_animationManagerService.GetId());
            animation.SetDuration(AnimationConfigs.MatchHintShakeDuration);

            // The actor argument is null and the booster is passed last; the timing and angle
            // match the actor shake.
            animation.Setup(null, AnimationConfigs.MatchHintShakeRotationTime, AnimationConfigs.MatchHintShakeRotationAngle,
                AnimationConfigs.MatchHintShakeRotationEase, actor);
            
            return animation;
        }
        
        public MatchHintShineAnimation GetMatchHintShineAnimation(SpriteActor actor)
        {
            MatchHintShineAnimation animation = new MatchHintShineAnimation(_gameContext);
            
            animation.SetId(_animationManagerService.GetId());
            animation.SetDuration(AnimationConfigs.MatchHintShineDuration);
            
            // Setup takes the starting tiling, the start and end offsets and the offset speed. The
            // overall duration is set separately from MatchHintShineDuration.
            animation.Setup(actor, AnimationConfigs.MatchHintShineStartTiling, AnimationConfigs.MatchHintShineStartOffset,
                AnimationConfigs.MatchHintShineEndOffset, AnimationConfigs.MatchHintShineOffsetSpeed, null);
            
            return animation;
        }
        
        public MatchHintShineAnimation GetMatchHintShineAnimationBomb(VFXBBoosterActor actor)
        {
            MatchHintShineAnimation animation = new MatchHintShineAnimation(_gameContext);
            
            animation.SetId(_animationManagerService.GetId());
            animation.SetDuration(AnimationConfigs.MatchHintShineDuration);
            
            // As in the bomb shake, the sprite argument is null and the booster is the target.
            animation.Setup(null, AnimationConfigs.MatchHintShineStartTiling, AnimationConfigs.MatchHintShineStartOffset,
                AnimationConfigs.MatchHintShineEndOffset, AnimationConfigs.MatchHintShineOffsetSpeed, actor);
            
            return animation;
        }

        #endregion
    }
}
