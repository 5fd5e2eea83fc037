using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Task.Base.Types;
using Modules.Game.Core.Service.Heartbeat;

// ReSharper disable once CheckNamespace
namespace Modules.Game.Core.Controller.Visual.Base
{
    /// <summary>
    /// Base animation with delayed start and time-based progress override.
    /// </summary>
    public abstract class GameAnimation : AnimationBase, ITargetableAnimation
    {
        protected GameAnimation(GameContext gameContext) : base(gameContext)
        {
        }
        
        public abstract bool ContainsTarget(int targetId);

        /// <summary>
        /// Adds the start delay: the animation sits in Started until the delay passes, then runs
        /// from the beginning.
        /// </summary>
        protected override void TickUpdate()
        {
            if (_state == TaskState.Started)
            {
                float startTime = HeartbeatService.Time;

                // Check delayed time before starting.
                if (startTime < _startTime + _delay) return;

                _startTime     = startTime;
                _normalizedTime = 0; // Always start from the beginning when transitioning from Started to Running
                ChangeState(TaskState.Running);
            }
            else if (_state != TaskState.Running)
            {
                return;
            }

            // This also runs on the tick that switches to Running, so the first frame already
            // advances.
            TickEnter(HeartbeatService.DeltaTime);
            bool completed = CheckCompletion();

            if (completed) Stop(true);
        }
    }
}
