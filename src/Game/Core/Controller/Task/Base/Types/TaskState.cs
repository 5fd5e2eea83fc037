namespace Modules.Game.Core.Controller.Task.Base.Types
{
    /// <summary>
    /// Life of a task: created (None), started, running each frame, then stopped or completed.
    /// </summary>
    public enum TaskState
    {
        None,
        Started,
        Running,
        Stopped,
        Completed
    }
}
