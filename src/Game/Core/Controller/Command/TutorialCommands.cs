using Modules.Game.Core.Context;

namespace Modules.Game.Core.Controller.Command
{
    public class TutorialCommands : CommandBase
    {
        public TutorialCommands(GameContext gameContext) : base(gameContext)
        {
        }
    }
}
