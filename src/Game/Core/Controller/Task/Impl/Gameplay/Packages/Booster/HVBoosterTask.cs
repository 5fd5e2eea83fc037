/*
 * Animates a line booster activation. A single line effect at the first cursor starts at time 0,
 * and every unit's full action timeline follows at EffectConfigs.HVBoosterActivationActionTime.
 * Scores are animated per unit.
 */
using m3core.v3.cmp;
using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Base;
using Modules.Game.Core.Controller.Visual.Base.Timeline;
using Modules.Game.Core.Controller.Visual.Impl.Effects.Booster;
using Modules.Game.Core.Data.Types.Const;
using Modules.Game.Core.Data.Types.Const.Animation;
using Modules.Game.Core.Data.Types.Enum.Package;

namespace Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Booster
{
	public class HVBoosterTask : ActionPackageTask
	{
		#region Methods: Public

		public HVBoosterTask(GameContext gameContext) : base(gameContext)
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
			// Direction comes from the package's power, not from the cursor element.
			// BOOSTER_LINE_HOR gives horizontal, and any other power gives vertical.
			bool isDirectionHorizontal = _package.typePower == m3core.v3.type.TypePower.BOOSTER_LINE_HOR;

			AnimationTimeline cursorActionTimeline = _animationProviderService.GetTimeline();
			HVBoosterActivationEffect effect = _effectProviderService.GetHVBoosterActivationEffect(cursorUnit.color, cursorPosition,
				isDirectionHorizontal, true);
			cursorActionTimeline.Insert(0f, effect);

			int packageUnitsCount = _packageUnits.Count;
			for (int i = 0; i < packageUnitsCount; i++)
			{
				AnimationTimeline actionTimeline = HandleAction(_packageUnits[i], true, true, true);
				// All units share one start offset, so the whole line reacts at once rather than
				// cell by cell.
				cursorActionTimeline.Insert(EffectConfigs.HVBoosterActivationActionTime, actionTimeline);
			}

			_packageTimeline.Insert(0f, cursorActionTimeline);
		}

		#endregion

		#endregion
	}
}
