using Modules.Game.Core.Context;
using Modules.Game.Core.Context.Base;

namespace Modules.Game.Core.Mediator.Base
{
    /// <summary>
    /// Base of the game's mediators: they subscribe to signals on Initialize and let go on Release.
    /// </summary>
    public abstract class MediatorBase : ContextInjectBase
    {
        protected MediatorBase(GameContext gameContext) : base(gameContext)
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
