/*
 * Holds the registered tasks, the tasks waiting to be added, the tasks waiting to be removed, and
 * a task id counter. The model only stores them; callers change the lists and the counter through
 * the properties. Initialize creates empty lists and Reset clears them. Release also releases the
 * lists and sets them to null.
 */
using Common.Tools.Collections.List;
using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Task.Base;
using Modules.Game.Core.Model.Base;

namespace Modules.Game.Core.Model.Task
{
    public class TaskRegistryModel : ModelBase
    {
        private BetterList<TaskBase> _registeredTasks;
        private BetterList<TaskBase> _pendingAddTasks;
        private BetterList<TaskBase> _pendingRemoveTasks;

        /// <summary>
        /// Reset sets this to 0 at the same time as it clears the lists, so the counter restarts
        /// whenever the lists are emptied.
        /// </summary>
        private int _lastTaskId;

        
        public TaskRegistryModel(GameContext gameContext) : base(gameContext)
        {

        }


        #region Public properties

        public BetterList<TaskBase> RegisteredTasks
        {
            get { return _registeredTasks; }
        }


        public BetterList<TaskBase> PendingAddTasks
        {
            get { return _pendingAddTasks; }
        }


        public BetterList<TaskBase> PendingRemoveTasks
        {
            get { return _pendingRemoveTasks; }
        }


        public int LastTaskId
        {
            get { return _lastTaskId; }
            set { _lastTaskId = value; }
        }

        #endregion


        #region Public members

        public override void Initialize()
        {
            Release();

            _registeredTasks = new BetterList<TaskBase>();
            _pendingAddTasks = new BetterList<TaskBase>();
            _pendingRemoveTasks = new BetterList<TaskBase>();
        }


        public override void Reset()
        {
            _registeredTasks?.Clear();
            _pendingAddTasks?.Clear();
            _pendingRemoveTasks?.Clear();

            _lastTaskId = 0;
        }


        public override void Release()
        {
            Reset();

            _registeredTasks?.Release();
            _registeredTasks = null;

            _pendingAddTasks?.Release();
            _pendingAddTasks = null;

            _pendingRemoveTasks?.Release();
            _pendingRemoveTasks = null;
        }

        #endregion
    }
}
