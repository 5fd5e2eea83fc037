/*
 * Animates a fireworks package one unit at a time. Each unit's actions and scores start at i ×
 * FireworksActionPerItemDelay and take one move from the player as they begin. Its chain is placed
 * separately at i × FireworksChainPerItemDelay. The chain timeline is inserted so that it starts
 * 0.125 per unit before the action timeline's full duration ends.
 */
using m3core.v3.cmp;
using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Base;
using Modules.Game.Core.Controller.Visual.Base.Timeline;
using Modules.Game.Core.Controller.Visual.Base.Types;
using Modules.Game.Core.Data.Types.Const.Animation;
using Modules.Game.Core.Data.Types.Enum.Package;
using Modules.Game.Core.Data.Types.Enum.Player;

namespace Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Fireworks
{
	public class FireworksTask : ActionPackageTask
	{
		#region Methods: Public

		public FireworksTask(GameContext gameContext) : base(gameContext)
		{

		}

		#endregion

		#region Methods: Protected

		#region Executable: Protected

		protected override void Initialize()
		{
			base.Initialize();

			_packageScoresType = PackageScoresHandlingType.UnitCenter;
		}

		protected override void HandlePackage()
		{
			AnimationTimeline actionTimeline = _animationProviderService.GetTimeline();
			AnimationTimeline chainActionTimeline = _animationProviderService.GetTimeline();

			float actionTotalTime = 0f;
			int packageUnitsCount = _packageUnits.Count;
			for (int i = 0; i < packageUnitsCount; i++)
			{
				ActionUnit packageUnit = _packageUnits[i];
				AnimationTimeline currentActionTimeline = HandleAction(packageUnit, true, false, true);
				// Fires at the start of each unit's action timeline and dispatches -1 moves tagged
				// BoosterConversion, once per unit.
				currentActionTimeline.InsertCallback(0f, a =>
				{
					_changePlayerMovesSignal.Dispatch(-1, MovesChangeType.BoosterConversion);
				});
				actionTimeline.Insert(i * EffectConfigs.FireworksActionPerItemDelay, currentActionTimeline);
				actionTotalTime += 0.125f;

				AnimationTimeline currentChainActionTimeline = HandleAction(packageUnit, false, true, false);
				chainActionTimeline.Insert(i * EffectConfigs.FireworksChainPerItemDelay, currentChainActionTimeline);
			}
			// Example: with four units and an action timeline lasting 2.0, the chains start at 2.0
			// − 0.5 = 1.5.
			float chainStartDelay = actionTimeline.TotalDuration() - actionTotalTime;

			_packageTimeline.Insert(0f, actionTimeline);
			_packageTimeline.Insert(chainStartDelay, chainActionTimeline);
		}

		#endregion

		#endregion
	}
}
