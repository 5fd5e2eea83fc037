/*
 * Static timings, speeds, reserve counts and DOTween Ease values for board animations, grouped by
 * effect. Some groups hold parts that add up to a total, and these relations are noted where they
 * hold so that edits keep them consistent.
 */
using DG.Tweening;
using UnityEngine;

namespace Modules.Game.Core.Data.Types.Const.Animation
{
    public class AnimationConfigs
    {
        /// <summary>
        /// At 3 tweens and 2 sequences per cell, a board of 81 cells comes to 243 tweens and 162
        /// sequences.
        /// </summary>
        public static readonly int TweensReserveCountPerCell = 3;
        public static readonly int SequenceReserveCountPerCell = 2;
        
        //
        // ===== Falling
        //
        public static readonly float FillStartSpeed = 0f;
        /// <summary>
        /// Speed starts at 0 and grows by 0.75 per step up to 15, which takes 20 steps of
        /// acceleration.
        /// </summary>
        public static readonly float FillMaxSpeed = 15f;
        public static readonly float FillSpeedAcceleration = 0.75f;
        public static readonly float FillWaypointWaitTime = 0.135f;

        //
        // ===== Falling Bounce
        //
        public static readonly float FallingBounceDuration = 0.5f;
        /// <summary>
        /// The up time of 0.1 plus the down time of 0.4 equals FallingBounceDuration of 0.5. The
        /// exit time of 0.15 is separate from that sum.
        /// </summary>
        public static readonly float FallingBounceUpTime = 0.1f;
        public static readonly float FallingBounceDownTime = 0.4f;
        public static readonly float FallingBounceExitTime = 0.15f;
        /// <summary>
        /// With a factor of 0.02, the minimum height of 0.04 and the maximum of 0.2 equal 2 and 10
        /// steps of the factor.
        /// </summary>
        public static readonly float FallingBounceMinHeight = 0.04f;
        public static readonly float FallingBounceMaxHeight = 0.2f;
        public static readonly float FallingBounceHeightFactor = 0.02f;
        public static readonly Ease FallingBounceUpEase = Ease.OutQuad;
        public static readonly Ease FallingBounceDownEase = Ease.OutBounce;

        //
        // ===== Correct Swap
        //
        public static readonly float CorrectSwapMoveDuration = 0.2f;
        /// <summary>
        /// CorrectSwapMoveTime equals CorrectSwapMoveDuration at 0.2, and the scale time of 0.1 is
        /// half of it.
        /// </summary>
        public static readonly float CorrectSwapMoveTime = 0.2f;
        public static readonly Ease CorrectSwapMoveEase = Ease.Linear;
        public static readonly float CorrectSwapScaleTime = 0.1f;
        public static readonly Ease CorrectSwapScaleEase = Ease.Linear;
        /// <summary>
        /// The z component stays at 1, so only x and y are scaled down to 0.35 or up to 1.35.
        /// </summary>
        public static readonly Vector3 CorrectSwapScaleDownFactor = new Vector3(0.35f, 0.35f, 1f);
        public static readonly Vector3 CorrectSwapScaleUpFactor = new Vector3(1.35f, 1.35f, 1f);

        //
        // ===== Shuffle
        //
        public static readonly float ShuffleMixPhaseWaitTime = 0.5f;
        /// <summary>
        /// The powerup and backward shuffle phases both move for 1, and the mix phase waits 0.5
        /// first.
        /// </summary>
        public static readonly float ShufflePowerupPhaseMoveTime = 1f;
        public static readonly Ease ShufflePowerupPhaseMoveEase = Ease.OutQuad;
        public static readonly float ShuffleBackwardPhaseMoveTime = 1f;
        public static readonly Ease ShuffleBackwardPhaseMoveEase = Ease.InBack;

        //
        // ===== Boer
        //
        public static readonly float BoerMoveTime = 1.8000001f;
        public static readonly Ease BoerMoveEase = Ease.Linear;
        
        //
        // ===== Hint
        //
        public static readonly float MatchHintShakeDuration = 0.68f;
        public static readonly float MatchHintShakeRotationTime = 0.17f;
        public static readonly float MatchHintShakeRotationAngle = 10f;
        public static readonly Ease MatchHintShakeRotationEase = Ease.OutQuad;
        public static readonly float MatchHintShineDuration = 0.8f;
        /// <summary>
        /// This field is typed Vector3 but assigned a Vector2, so Unity's implicit conversion sets
        /// z to 0.
        /// </summary>
        public static readonly Vector3 MatchHintShineStartTiling = new Vector2(0.5f, 0.5f);
        public static readonly Vector2 MatchHintShineStartOffset = new Vector2(0.85f, 0.15f);
        public static readonly Vector2 MatchHintShineEndOffset = new Vector2(0f, 1f);
        /// <summary>
        /// Each axis changes by 0.85 between the start and end offsets, and 0.85 / 1.15 is about
        /// 0.74, a little under MatchHintShineDuration of 0.8.
        /// </summary>
        public static readonly Vector2 MatchHintShineOffsetSpeed = new Vector2(1.15f, 1.15f);

        //
        // ===== Boosters
        //
        public static readonly float HVBBoosterAppActionStartTime = 0f;
        public static readonly float HVBBoosterAppActionEndTime = 0f;
        public static readonly float CBoosterAppActionStartTime = 0f;
        public static readonly float CBoosterAppActionEndTime = 0f;

        //
        // ===== Shuffle Powerup
        //
        public static readonly float ShufflePhaseMoveTime = 3.2f;
        public static readonly Ease ShufflePhaseMoveEase = Ease.InOutSine;
        public static readonly float ShufflePowerupForwardMoveDuration = 1.6f;
        public static readonly Ease ShufflePowerupMoveEase = Ease.OutQuad;

        //
        // ===== BFG Case Powerup
        //
        public static readonly float BFGCaseForwardMoveDuration = 0.5f;
        public static readonly Ease BFGCaseForwardMoveEase = Ease.InSine;
        public static readonly float BFGCaseBackwardMoveDuration = 1f;
        public static readonly Ease BFGCaseBackwardMoveEase = Ease.OutBack;
    }
}
