/*
 * Animates an S booster activation as a wave. The effect starts at the cursor at time 0, and each
 * unit's actions start later the farther the unit is from the cursor, up to 0.43 on the timeline.
 * Scores are shown per unit.
 */
using m3core.v3.cmp;
using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Base;
using Modules.Game.Core.Controller.Visual.Base.Timeline;
using Modules.Game.Core.Controller.Visual.Impl.Effects.Booster;
using Modules.Game.Core.Data.Types.Const;
using Modules.Game.Core.Data.Types.Const.Animation;
using Modules.Game.Core.Data.Types.Const.Layer;
using Modules.Game.Core.Data.Types.Enum.Package;
using UnityEngine;

namespace Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Booster
{
	public class SBoosterTask : ActionPackageTask
	{
		#region Methods: Public

		public SBoosterTask(GameContext gameContext) : base(gameContext)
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
			// With more than one unit, the effect takes the second unit's color; with one unit or
			// none, it falls back to the cursor's color.
			int cursorColor = _packageUnits.Count <= 1 ? cursorUnit.color : _packageUnits[1].color;

			AnimationTimeline cursorActionTimeline = _animationProviderService.GetTimeline();
			SBoosterActivationEffect effect = _effectProviderService.GetSBoosterActivationEffect(cursorColor, cursorPosition, true);
			cursorActionTimeline.Insert(0f, effect);

			// Distances are returned per unit in _packageUnits order, so distance[i] belongs to
			// the unit at index i, and the farthest unit sets the scale.
			float[] distance = _gridService.GetDistance(_packageUnits, cursorUnit, SortingLayers.SBoosterActivationEffect);
			float maxDistance = Mathf.Max(distance);

			int packageUnitsCount = _packageUnits.Count;
			for (int i = 0; i < packageUnitsCount; i++)
			{
				ActionUnit actionUnit = _packageUnits[i];
				PVector2 actionUnitPosition = actionUnit.getPosition;
				float delayFactor;
				// The cursor cell starts at once, and the others scale linearly. Example: a
				// distance of 3 with a maximum of 6 gives progress 0.5 and a delay of 0.215.
				if (actionUnitPosition == cursorPosition)
				{
					delayFactor = 0f;
				}
				else
				{
					float animationProgress = distance[i]/maxDistance;
					delayFactor = Mathf.Lerp(0f, 0.43f, animationProgress);
				}
				AnimationTimeline actionTimeline = HandleAction(_packageUnits[i], true, true, true);
				cursorActionTimeline.Insert(delayFactor, actionTimeline);
			}

			_packageTimeline.Insert(0f, cursorActionTimeline);
		}

		#endregion

		#endregion
	}
}
