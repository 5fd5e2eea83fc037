using Modules.Game.Core.Context;
using Common.Tools.Collections.List;
using Modules.Game.Core.Controller.Task.Base;
using Modules.Game.Core.Controller.Task.Base.Types;
using Modules.Game.Core.Controller.Visual.Base.Types;
using Modules.Game.Core.Data.Types.Const.Animation;
using Modules.Game.Core.Data.Types.Const.Assets;
using Modules.Game.Core.Service.Heartbeat;
using Modules.Game.Core.View.Actor.Base;
using Modules.Game.Core.View.Actor.Base.Sprites;
using Modules.Game.Core.View.Actor.Effects.Booster;
using Modules.Game.Core.View.Actor.Views.Base;
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace Modules.Game.Core.Controller.Visual.Base
{
    /// <summary>
    /// Base task wrapping tweening with normalized progress and time/condition-based completion.
    /// </summary>
    public abstract class AnimationBase : TaskBase
    {
        /// <summary>
        /// Driven by TickEnter; reset to 0 on Initialize and Release.
        /// </summary>
        protected float _normalizedTime; // time normalized from 0-1
        protected float _duration; // animation's duration
        protected bool _basedOnTime; // animation will be completed after time ended or by condition

        public float NormalizedTime => _normalizedTime;
        public float Duration => _duration;
        public bool BasedOnTime => _basedOnTime;

        protected AnimationBase(GameContext gameContext) : base(gameContext)
        {
            // Time-based completion is the default and Release restores it.
            _basedOnTime = true;
        }

        /// <summary>
        /// Updates the total length of this animation.
        /// </summary>
        /// <param name="duration">New duration in seconds</param>
        public virtual void SetDuration(float duration)
        {
            _duration = duration;
        }

        /// <summary>
        /// Sets whether this animation completes based on elapsed time (true) or on a condition (false).
        /// </summary>
        /// <param name="basedOnTime">True to end when time elapses; false to end when completion condition is met</param>
        /// <remarks>
        /// - Time-based is typical for visual tweens.
        /// - Condition-based lets logic decide completion (e.g., Match L/T finished), keeping animations concise.
        /// </remarks>
        public virtual void SetBasedOnTime(bool basedOnTime)
        {
            _basedOnTime = basedOnTime;
        }

        /// <summary>
        /// Returns the delay plus the duration of this animation.
        /// </summary>
        public virtual float TotalDuration()
        {
            // Delay is counted here so a timeline can place the next entry after this one's delay
            // too.
            float totalDuration = _delay + _duration;

            return totalDuration;
        }

        protected override void TickEnter(float deltaTime)
        {
            base.TickEnter(deltaTime);

            // Steps toward 1 by the fraction of duration elapsed, e.g. 0.016 s over 0.5 s adds
            // 0.032; a zero duration gives an infinite step, which jumps straight to 1.
            _normalizedTime = Mathf.MoveTowards(_normalizedTime, 1, deltaTime / _duration);
        }

        protected override bool CheckCompletion()
        {
            // Condition-based animations ignore time entirely, so they can outlast their duration.
            bool completed = !_basedOnTime ? CheckConditionCompletion() : CheckTimeCompletion();

            return completed;
        }

        protected virtual bool CheckTimeCompletion()
        {
            bool isCompleted = _normalizedTime >= 1;

            return isCompleted;
        }

        protected override void Initialize()
        {
            base.Initialize();

            _normalizedTime = 0;
        }

        protected override void Release()
        {
            _normalizedTime = 0;
            _duration       = 0;
            _basedOnTime    = true;
            base.Release();
        }

        /// <summary>
        /// Start and stop are announced through signals before the subclass hooks run.
        /// </summary>
        protected override void StateChanged(TaskState state)
        {
            switch (state)
            {
                case TaskState.Started:
                    _animationStartingSignal.Dispatch(this);
                    OnStart();
                    break;
                case TaskState.Stopped:
                    _animationStoppingSignal.Dispatch(this);
                    OnStop();
                    break;
                case TaskState.Running:
                default:
                    base.StateChanged(state);
                    break;
            }
        }
    }
}
