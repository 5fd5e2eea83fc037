/*
 * Ticks gameplay tasks kept in the task registry model: Start numbers, starts and queues a task,
 * and Update merges queued additions and removals before ticking the registered tasks. The service
 * is itself an IUpdatableEntity, so its tasks advance only while it is ticked; its LateUpdate and
 * FixedUpdate do nothing.
 */
using Common.Tools.Collections.List;
using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Task.Base;
using Modules.Game.Core.Controller.Task.Base.Types;
using Modules.Game.Core.Data.Objects.Entity.Api;
using Modules.Game.Core.Service.Base;

namespace Modules.Game.Core.Service.Task
{
    /// <summary>
    /// Runs the gameplay tasks: a started task is registered at the next Update and ticked each
    /// frame while it is started or running; a finished one is dropped.
    /// </summary>
    public class TaskManagerService : ServiceBase, IUpdatableEntity
    {
        public TaskManagerService(GameContext gameContext) : base(gameContext)
        {
        }

        public void Start(GameTask task)
        {
            if (task == null)
            {
                return;
            }

            // Ids count up from the registry's last id: with LastTaskId 4 the task gets 5, and the
            // counter becomes 5.
            int id = _taskRegistryModel.LastTaskId + 1;
            _taskRegistryModel.LastTaskId = id;
            task.SetId(id);

            _taskRegistryModel.PendingAddTasks.Add(task);
            // Started at once, but not ticked until the next Update moves it out of the pending
            // list.
            task.Start();
        }

        public void StopAll()
        {
            BetterList<TaskBase> tasks = _taskRegistryModel.RegisteredTasks;
            for (int i = 0; i < tasks.size; i++)
            {
                // Pending tasks are stopped as well, since Start has already started them; the
                // registry model is reset after both loops.
                tasks.buffer[i].Stop(false);
            }
            BetterList<TaskBase> pending = _taskRegistryModel.PendingAddTasks;
            for (int i = 0; i < pending.size; i++)
            {
                pending.buffer[i].Stop(false);
            }
            _taskRegistryModel.Reset();
        }

        public void Update()
        {
            BetterList<TaskBase> tasks = _taskRegistryModel.RegisteredTasks;
            BetterList<TaskBase> add = _taskRegistryModel.PendingAddTasks;
            BetterList<TaskBase> remove = _taskRegistryModel.PendingRemoveTasks;

            for (int i = 0; i < add.size; i++)
            {
                tasks.Add(add.buffer[i]);
            }
            for (int i = 0; i < remove.size; i++)
            {
                tasks.Remove(remove.buffer[i]);
            }
            add.Clear();
            remove.Clear();

            for (int i = 0; i < tasks.size; i++)
            {
                TaskBase task = tasks.buffer[i];
                if (task.State == TaskState.Started || task.State == TaskState.Running)
                {
                    task.Update();
                }
                // Checked after the tick, so a task that stops or completes in its own Update is
                // queued here and dropped at the start of the next Update.
                if (task.State == TaskState.Stopped || task.State == TaskState.Completed)
                {
                    remove.Add(task);
                }
            }
        }

        public void LateUpdate()
        {
        }

        public void FixedUpdate()
        {
        }
    }
}
