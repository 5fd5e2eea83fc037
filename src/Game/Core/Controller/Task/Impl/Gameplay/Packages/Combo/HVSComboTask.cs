/*
 * Adds nothing to HVBSComboTask, so it uses the same action-then-chain layout.
 */
using Modules.Game.Core.Context;

namespace Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Combo
{
	public class HVSComboTask : HVBSComboTask
	{
		public HVSComboTask(GameContext gameContext) : base(gameContext)
		{

		}
	}
}
