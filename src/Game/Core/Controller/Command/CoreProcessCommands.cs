using Modules.Game.Core.Context;

namespace Modules.Game.Core.Controller.Command
{
    public class CoreProcessCommands : CommandBase
    {
        public CoreProcessCommands(GameContext gameContext) : base(gameContext)
        {
        }
    }
}
