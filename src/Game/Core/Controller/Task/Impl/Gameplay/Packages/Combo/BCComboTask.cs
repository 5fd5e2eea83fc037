/*
 * Uses the base layout, where every unit's actions, chain and scores start together at time 0, and
 * only switches scores to per-unit animations.
 */
using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Base;
using Modules.Game.Core.Data.Types.Enum.Package;

namespace Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Combo
{
	public class BCComboTask : ActionPackageTask
	{
		#region Methods: Public

		public BCComboTask(GameContext gameContext) : base(gameContext)
		{

		}

		#endregion

		#region Methods: Protected

		protected override void Initialize()
		{
			base.Initialize();

			_packageScoresType = PackageScoresHandlingType.UnitCenter;
		}

		#endregion
	}
}
