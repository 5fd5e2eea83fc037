/*
 * Animates a combo of two S boosters. A combo effect at the cursor cell starts at time 0, and the
 * cursor's own unit reacts at 0.3. The other units follow from 0.4 to 0.76 by distance from the
 * cursor. Scores are shown per unit.
 */
using m3core.v3.cmp;
using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Base;
using Modules.Game.Core.Controller.Visual.Base.Timeline;
using Modules.Game.Core.Controller.Visual.Impl.Effects.Combo;
using Modules.Game.Core.Data.Types.Const;
using Modules.Game.Core.Data.Types.Const.Layer;
using Modules.Game.Core.Data.Types.Enum.Package;
using UnityEngine;

namespace Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Combo
{
	public class SSComboTask : ActionPackageTask
	{
		#region Methods: Public

		public SSComboTask(GameContext gameContext) : base(gameContext)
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

			AnimationTimeline timeline = _animationProviderService.GetTimeline();
			// Unlike the S booster effect, this one takes no color, only the cursor position.
			SSComboActivationEffect effect = _effectProviderService.GetSSComboActivationEffect(cursorPosition, true);
			timeline.Insert(0f, effect);

			// Distances use the combo effect's sorting layer, and distance[i] matches
			// _packageUnits[i].
			float[] distance = _gridService.GetDistance(_packageUnits, cursorUnit, SortingLayers.SSComboActivationEffect);
			float maxDistance = Mathf.Max(distance);

			int packageUnitsCount = _packageUnits.Count;
			for (int i = 0; i < packageUnitsCount; i++)
			{
				ActionUnit actionUnit = _packageUnits[i];
				PVector2 actionUnitPosition = actionUnit.getPosition;
				float delayFactor;
				// Example: a unit at a quarter of the maximum distance gets 0.4 + 0.25 × 0.36 =
				// 0.49.
				if (actionUnitPosition == cursorPosition)
				{
					delayFactor = 0.3f;
				}
				else
				{
					float animationProgress = distance[i]/maxDistance;
					delayFactor = Mathf.Lerp(0.4f, 0.76f, animationProgress);
				}
				AnimationTimeline actionTimeline = HandleAction(_packageUnits[i], true, true, true);
				timeline.Insert(delayFactor, actionTimeline);
			}

			_packageTimeline.Insert(0f, timeline);
		}

		#endregion

		#endregion
	}
}
