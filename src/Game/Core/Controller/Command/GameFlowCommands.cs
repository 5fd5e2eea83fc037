using Modules.Game.Core.Context;

namespace Modules.Game.Core.Controller.Command
{
    public class GameFlowCommands : CommandBase
    {
        public GameFlowCommands(GameContext gameContext) : base(gameContext)
        {
        }
    }
}
