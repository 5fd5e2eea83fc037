/*
 * Holds a task's id, label, delay and state, and drives the state changes that subclasses hook
 * into. Every change goes through ChangeState, which stores the state and then calls StateChanged.
 * Running dispatches the running signal and calls Run; Completed dispatches the completing signal
 * and then the complete callback. Stop sets Stopped and, if asked, Completed before releasing, so
 * a completed task also passes through OnStop. Update hands the manager's tick to TickUpdate,
 * which does nothing at this level.
 */
using System;
using Modules.Game.Core.Context;
using Modules.Game.Core.Context.Base;
using Modules.Game.Core.Controller.Task.Base.Types;
using Modules.Game.Core.Service.Heartbeat;

namespace Modules.Game.Core.Controller.Task.Base
{
    /// <summary>
    /// A unit of work run over frames by its manager: Start makes it Started, the first tick after
    /// its delay makes it Running (and calls Run), and it is stopped when its completion check
    /// passes. Stopping completes it when asked: then the complete callback runs, the application
    /// hears of it by the task's label, and the task is released.
    /// </summary>
    public abstract class TaskBase : ContextInjectBase
    {
        #region Fields

        protected int _id;
        protected int _label;
        protected TaskState _state;
        protected float _delay;
        protected float _startTime;
        protected float _elapsedTime;
        protected bool _tickOnStart;

        /// <summary>
        /// Only one callback is held. Setting it again replaces the earlier one, and Release clears
        /// it.
        /// </summary>
        private Action<TaskBase> _onComplete;

        #endregion

        protected TaskBase(GameContext gameContext) : base(gameContext)
        {
        }

        #region Properties

        public int Id => _id;
        public int Label => _label;
        public TaskState State => _state;
        public float Delay => _delay;

        #endregion

        #region Public

        public void SetId(int id)
        {
            _id = id;
        }

        public void SetLabel(int label)
        {
            _label = label;
        }

        public void SetDelay(float delay)
        {
            _delay = delay;
        }

        public virtual void SetTickOnStart(bool tickOnStart)
        {
            _tickOnStart = tickOnStart;
        }

        public void SetOnComplete(Action<TaskBase> onComplete)
        {
            _onComplete = onComplete;
        }

        public virtual void Start()
        {
            // Initialize runs before OnInitialize, so subclass setup sees the fields already
            // reset.
            Initialize();
            OnInitialize();

            // The start time is taken before entering Started, so the delay is measured from this
            // call.
            _startTime = HeartbeatService.Time;
            ChangeState(TaskState.Started);

            // With tickOnStart, the first tick runs inside Start, letting a task with no delay
            // begin running in the same call.
            if (_tickOnStart) TickUpdate();
        }

        public virtual void Stop(bool complete)
        {
            // Stopping a task that never started, or stopping it a second time, does nothing, so
            // the complete callback cannot run twice.
            if (_state == TaskState.None || _state == TaskState.Stopped || _state == TaskState.Completed) return;

            ChangeState(TaskState.Stopped);
            if (complete)
            {
                // Completed follows Stopped in the same call, so the completing signal and
                // callback run before Release clears the callback.
                ChangeState(TaskState.Completed);
            }

            Release();
        }

        public void Update()
        {
            TickUpdate();
        }

        #endregion

        #region Protected

        protected virtual void TickUpdate()
        {
        }

        protected virtual void TickEnter(float deltaTime)
        {
            _elapsedTime += deltaTime;
        }

        protected virtual bool CheckCompletion()
        {
            return CheckConditionCompletion();
        }

        protected virtual bool CheckConditionCompletion()
        {
            return false;
        }

        protected void ChangeState(TaskState state)
        {
            // The state is stored first, so handlers called from StateChanged already see the new
            // state.
            _state = state;
            StateChanged(state);
        }

        protected virtual void StateChanged(TaskState state)
        {
            switch (state)
            {
                case TaskState.Started:
                    OnStart();
                    break;
                case TaskState.Running:
                    // The running signal goes out before Run, so listeners hear of the task before
                    // its work starts.
                    _gameContext.EventSignalScope.TaskRunningSignal.Dispatch(this);
                    Run();
                    break;
                case TaskState.Stopped:
                    OnStop();
                    break;
                case TaskState.Completed:
                    _gameContext.EventSignalScope.TaskCompletingSignal.Dispatch(this);
                    _onComplete?.Invoke(this);
                    break;
            }
        }

        protected virtual void Initialize()
        {
            _elapsedTime = 0;
        }

        protected virtual void Release()
        {
            _onComplete = null;
        }

        protected virtual void OnInitialize()
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void Run()
        {
        }

        #endregion
    }
}
