using Modules.Game.Core.Context;
using Modules.Game.Core.Context.Base;

namespace Modules.Game.Core.Controller.Command
{
    /// <summary>
    /// Base of the game's commands: each listens to request signals from Initialize to Release and
    /// carries the requests out.
    /// </summary>
    public abstract class CommandBase : ContextInjectBase
    {
        protected CommandBase(GameContext gameContext) : base(gameContext)
        {
        }

        public virtual void Initialize()
        {
        }

        public virtual void Release()
        {
        }
    }
}
