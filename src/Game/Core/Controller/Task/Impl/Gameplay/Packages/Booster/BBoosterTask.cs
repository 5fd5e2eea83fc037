/*
 * Animates a B booster activation. One activation effect at the first cursor's position and in its
 * color starts at time 0. Every package unit's full action timeline then starts at
 * EffectConfigs.BBoosterActivationActionTime, so all units react together after the effect begins.
 * Scores are shown per unit.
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
	public class BBoosterTask : ActionPackageTask
	{
		#region Methods: Public

		public BBoosterTask(GameContext gameContext) : base(gameContext)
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
			// Only the first cursor is read, so the package needs at least one.
			ActionUnit cursorUnit = _package.cursorsUnits[0].packageUnit;
			PVector2 cursorPosition = cursorUnit.getPosition;

			AnimationTimeline cursorActionTimeline = _animationProviderService.GetTimeline();
			// Same effect call as in BBComboTask, except that the third argument is false here.
			BBoosterActivationEffect effect = _effectProviderService.GetBBoosterActivationEffect(cursorUnit.color, cursorPosition,
				false, true);
			cursorActionTimeline.Insert(0f, effect);

			int packageUnitsCount = _packageUnits.Count;
			for (int i = 0; i < packageUnitsCount; i++)
			{
				AnimationTimeline actionTimeline = HandleAction(_packageUnits[i], true, true, true);
				cursorActionTimeline.Insert(EffectConfigs.BBoosterActivationActionTime, actionTimeline);
			}

			_packageTimeline.Insert(0f, cursorActionTimeline);
		}

		#endregion

		#endregion
	}
}
