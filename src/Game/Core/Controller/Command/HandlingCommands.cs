using Modules.Game.Core.Context;

namespace Modules.Game.Core.Controller.Command
{
    public class HandlingCommands : CommandBase
    {
        public HandlingCommands(GameContext gameContext) : base(gameContext)
        {
        }
    }
}
