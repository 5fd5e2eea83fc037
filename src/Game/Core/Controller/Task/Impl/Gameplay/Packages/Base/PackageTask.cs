/*
 * Base for tasks that handle a game package; subclasses supply HandlePackage on top of the game
 * task lifecycle.
 */
using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Task.Base;

namespace Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Base
{
	public abstract class PackageTask : GameTask
	{
		#region Methods: Protected

		protected abstract void HandlePackage();

		protected PackageTask(GameContext gameContext) : base(gameContext)
		{

		}

		#endregion
	}
}
