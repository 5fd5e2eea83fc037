using Modules.Game.Core.Controller.Task.Base;
using Modules.Game.Core.Context;
using Modules.Game.Core.Data.Types.Enum.Game;

namespace Modules.Game.Core.Controller.Task.Impl.Setup
{
    /// <summary>
    /// Starts gameplay by enabling control and triggering initial fill, or checks win condition if continuing.
    /// </summary>
    public class StartGamePlayTask : GameTask
    {
        /// <summary>
        /// True when play resumes from a saved state rather than from a fresh board.
        /// </summary>
        private bool _isContinue;

        /// <summary>
        /// Creates the task with the specified game context.
        /// </summary>
        /// <param name="gameContext">The game context for dependency injection and services</param>
        public StartGamePlayTask(GameContext gameContext) : base(gameContext)
        {
        }

        /// <summary>
        /// Sets the continue flag to determine whether to start a fresh game or resume.
        /// </summary>
        public void Setup(bool isContinue)
        {
            _isContinue = isContinue;
        }

        /// <summary>
        /// Enables game control and triggers initial element fill, or validates win condition if continuing.
        /// </summary>
        protected override void Execute()
        {
            // A fresh game hands control to the player and fills the board; a resumed game skips
            // both and only checks the targets, since the board is already filled.
            if (!_isContinue)
            {
                // Chuyển sang trạng thái ingame
                _changeGameControlSignal.Dispatch(GameControlType.Game);
                // Khởi động quá trình fill element
                _processFillSignal.Dispatch();
            }
            else
            {
                // Check điều kiện thắng game khi tiếp tục từ trạng thái đã lưu
                _checkGameTargetStateSignal.Dispatch();
            }
        }
    }
}
