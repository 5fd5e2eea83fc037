/*
 * Common base for game services: Initialize and Release are lifecycle hooks that subclasses
 * override.
 */
using Modules.Game.Core.Context;
using Modules.Game.Core.Context.Base;

namespace Modules.Game.Core.Service.Base
{
    public abstract class ServiceBase : ContextInjectBase
    {
        #region Constructor

        protected ServiceBase(GameContext gameContext)
            : base(gameContext) {
        }

        #endregion

        #region Public

        /// <summary>
        /// Both hooks do nothing by default, so a subclass that needs no setup or teardown can skip
        /// them.
        /// </summary>
        public virtual void Initialize() {
        }

        public virtual void Release() {
        }

        #endregion
    }
}
