using Modules.Game.Core.Context;

namespace Modules.Game.Core.Controller.Command
{
    public class InputCommands : CommandBase
    {
        public InputCommands(GameContext gameContext) : base(gameContext)
        {
        }
    }
}
