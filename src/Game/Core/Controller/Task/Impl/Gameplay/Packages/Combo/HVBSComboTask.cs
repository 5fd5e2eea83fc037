/*
 * Animates combos that end in an S booster wave, in two phases. Each unit's actions and scores,
 * without its chain, are staggered by distance from the cursor. Once that whole phase's duration
 * has passed, the chains follow, one every 0.02 in unit order. Used directly and through
 * BSComboTask and HVSComboTask.
 */
using m3core.v3.cmp;
using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Base;
using Modules.Game.Core.Controller.Visual.Base.Timeline;
using Modules.Game.Core.Controller.Visual.Impl.Effects.Booster;
using Modules.Game.Core.Data.Types.Const;
using Modules.Game.Core.Data.Types.Const.Layer;
using Modules.Game.Core.Data.Types.Enum.Package;
using UnityEngine;

namespace Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Combo
{
	public class HVBSComboTask : ActionPackageTask
	{
		#region Methods: Public

		public HVBSComboTask(GameContext gameContext) : base(gameContext)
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
			ActionUnit cursorUnit = _package.cursorsUnits[0].packageUnit;
			PVector2 cursorPosition = cursorUnit.getPosition;
			// Same color rule as SBoosterTask: the second unit's color when there is more than one
			// unit.
			int cursorColor = _packageUnits.Count <= 1 ? cursorUnit.color : _packageUnits[1].color;

			// Here the effect gets a world position from the grid on the S booster layer instead
			// of a grid cell.
			Vector3 sBoosterActivationPosition = _gridService.GetPosition(cursorPosition, SortingLayers.SBoosterActivationEffect);

			AnimationTimeline timeline = _animationProviderService.GetTimeline();
			AnimationTimeline actionTimeline = _animationProviderService.GetTimeline();
			AnimationTimeline chainTimeline = _animationProviderService.GetTimeline();

			SBoosterActivationEffect sBoosterActivationEffect = _effectProviderService.GetSBoosterActivationEffect(cursorColor,
				sBoosterActivationPosition, true);
			timeline.Insert(0f, sBoosterActivationEffect);

			float[] distance = _gridService.GetDistance(_packageUnits, cursorUnit, SortingLayers.SBoosterActivationEffect);
			float maxDistance = Mathf.Max(distance);

			int packageUnitsCount = _packageUnits.Count;
			for (int i = 0; i < packageUnitsCount; i++)
			{
				ActionUnit actionUnit = _packageUnits[i];
				PVector2 actionUnitPosition = actionUnit.getPosition;

				float actionDelayFactor;
				// The cursor cell starts at 0.10, and the others span 0.04 to 0.46 by relative
				// distance. Example: half the maximum distance gives 0.25.
				if (actionUnitPosition == cursorPosition)
				{
					actionDelayFactor = 0.10f;
				}
				else
				{
					float animationProgress = distance[i] / maxDistance;
					actionDelayFactor = Mathf.Lerp(0.04f, 0.46f, animationProgress);
				}
				// Two passes over the same unit with complementary flags. The first builds actions
				// and scores, and the second builds only the chain, so no part is built twice.
				AnimationTimeline unitActionTimeline = HandleAction(actionUnit, true, false, true);
				actionTimeline.Insert(actionDelayFactor, unitActionTimeline);

				AnimationTimeline unitChainTimeline = HandleAction(actionUnit, false, true, false);
				chainTimeline.Insert(i * 0.02f, unitChainTimeline);
			}

			// The duration is read before inserting, and the chains start when the last action
			// part ends. Example: four units place chains at 0, 0.02, 0.04 and 0.06 after that
			// point.
			float totalActionDuration = actionTimeline.TotalDuration();
			timeline.Insert(0f, actionTimeline);
			timeline.Insert(totalActionDuration, chainTimeline);

			_packageTimeline.Insert(0f, timeline);
		}

		#endregion

		#endregion
	}
}
