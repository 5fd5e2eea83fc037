/*
 * Gives tasks a frame loop. Each tick waits out the delay, switches the task to Running once, adds
 * the frame's elapsed time and stops the task as completed as soon as its flag is set. Subclasses
 * do their work in Execute and their follow-up in Complete.
 */
using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Task.Base.Types;
using Modules.Game.Core.Service.Heartbeat;

namespace Modules.Game.Core.Controller.Task.Base
{
    /// <summary>
    /// A gameplay step run by the task manager: it executes when it starts running and completes
    /// once it sets _conditionComplete; Complete runs then.
    /// </summary>
    public abstract class GameTask : TaskBase
    {
        protected bool _conditionComplete;

        protected GameTask(GameContext gameContext) : base(gameContext)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();

            // Reset on every start, so a task started again does not complete on its first tick.
            _conditionComplete = false;
        }

        protected override void TickUpdate()
        {
            if (_state == TaskState.Started)
            {
                // A task started at 10.0 with a delay of 0.5 stays Started until a tick sees a
                // time of 10.5 or later.
                if (HeartbeatService.Time < _startTime + _delay) return;

                // There is no return after this, so the same tick already counts time and checks
                // completion.
                ChangeState(TaskState.Running);
            }
            else if (_state != TaskState.Running)
            {
                return;
            }

            TickEnter(HeartbeatService.DeltaTime);

            if (CheckCompletion()) Stop(true);
        }

        protected override bool CheckConditionCompletion()
        {
            return _conditionComplete;
        }

        protected override void StateChanged(TaskState state)
        {
            base.StateChanged(state);

            if (state == TaskState.Completed)
            {
                Complete();
            }
        }

        protected override void Run()
        {
            Execute();
        }

        protected virtual void Execute()
        {
        }

        protected virtual void Complete()
        {
        }
    }
}
