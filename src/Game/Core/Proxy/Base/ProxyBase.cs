/*
 * Abstract base for proxies that only passes the game context on to the context-injection base
 * class.
 */
using Modules.Game.Core.Context;
using Modules.Game.Core.Context.Base;

namespace Modules.Game.Core.Proxy.Base
{
    public abstract class ProxyBase : ContextInjectBase
    {
        protected ProxyBase(GameContext gameContext) : base(gameContext)
        {

        }
    }
}
