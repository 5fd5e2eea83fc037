/*
 * Abstract base for the game's models. It passes GameContext on to ContextInjectBase and gives
 * every model empty Initialize, Reset and Release hooks, so a subclass overrides only the stages
 * it needs.
 */
using Modules.Game.Core.Context;
using Modules.Game.Core.Context.Base;

namespace Modules.Game.Core.Model.Base
{
    public abstract class ModelBase : ContextInjectBase
    {
        #region Constructors

        protected ModelBase(GameContext gameContext) : base(gameContext)
        {
        }

        #endregion

        #region Initialize/Release

        public virtual void Initialize()
        {
        }

        public virtual void Reset()
        {
        }

        public virtual void Release()
        {
        }

        #endregion
    }
}
