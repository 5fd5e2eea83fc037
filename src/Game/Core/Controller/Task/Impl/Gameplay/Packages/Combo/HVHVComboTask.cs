/*
 * Animates a combo of two line boosters as a cross. Two line effects at the first cursor's cell
 * start together at time 0. The first runs along the first cursor's direction in its color, and
 * the second runs perpendicular in the second cursor's color. Every unit's full actions then start
 * at EffectConfigs.HVBoosterActivationActionTime, with scores per unit.
 */
using m3core.v3.cmp;
using m3core.v3.type;
using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Base;
using Modules.Game.Core.Controller.Visual.Base.Timeline;
using Modules.Game.Core.Controller.Visual.Impl.Effects.Booster;
using Modules.Game.Core.Data.Types.Const;
using Modules.Game.Core.Data.Types.Const.Animation;
using Modules.Game.Core.Data.Types.Enum.Package;

namespace Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Combo
{
	public class HVHVComboTask : ActionPackageTask
	{
		#region Methods: Public

		public HVHVComboTask(GameContext gameContext) : base(gameContext)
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
			ActionUnit firstCursorUnit = _package.cursorsUnits[0].packageUnit;
			ActionUnit secondCursorUnit = _package.cursorsUnits[1].packageUnit;
			// Both effects share this cell; the second cursor's position is not used.
			PVector2 cursorPosition = firstCursorUnit.getPosition;
			// Only the first cursor's power decides direction. The second effect always takes the
			// other axis, so the second cursor's own power is never read.
			bool isDirectionHorizontal = firstCursorUnit.element.power == TypePower.BOOSTER_LINE_HOR;

			AnimationTimeline cursorActionTimeline = _animationProviderService.GetTimeline();
			HVBoosterActivationEffect firstEffect = _effectProviderService.GetHVBoosterActivationEffect(firstCursorUnit.color, cursorPosition,
				isDirectionHorizontal, true);
			cursorActionTimeline.Insert(0f, firstEffect);
			HVBoosterActivationEffect secondEffect = _effectProviderService.GetHVBoosterActivationEffect(secondCursorUnit.color, cursorPosition,
				!isDirectionHorizontal, true);
			cursorActionTimeline.Insert(0f, secondEffect);

			int packageUnitsCount = _packageUnits.Count;
			for (int i = 0; i < packageUnitsCount; i++)
			{
				AnimationTimeline actionTimeline = HandleAction(_packageUnits[i], true, true, true);
				cursorActionTimeline.Insert(EffectConfigs.HVBoosterActivationActionTime, actionTimeline);
			}

			_packageTimeline.Insert(0f, cursorActionTimeline);
		}

		#endregion

		#endregion
	}
}
