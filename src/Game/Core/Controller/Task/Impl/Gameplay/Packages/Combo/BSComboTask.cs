/*
 * Plays exactly like HVBSComboTask, which it extends without changes.
 */
using Modules.Game.Core.Context;

namespace Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Combo
{
	public class BSComboTask : HVBSComboTask
	{
		public BSComboTask(GameContext gameContext) : base(gameContext)
		{

		}
	}
}
