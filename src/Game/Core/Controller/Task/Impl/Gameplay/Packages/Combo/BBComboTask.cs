/*
 * Animates a combo of two B boosters. A B activation effect at the first cursor, in that cursor's
 * color, starts at time 0. Every unit's full action timeline then starts at
 * EffectConfigs.BBoosterActivationActionTime. Scores are shown per unit.
 */
using m3core.v3.cmp;
using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Base;
using Modules.Game.Core.Controller.Visual.Base.Timeline;
using Modules.Game.Core.Controller.Visual.Impl.Effects.Booster;
using Modules.Game.Core.Data.Types.Const;
using Modules.Game.Core.Data.Types.Const.Animation;
using Modules.Game.Core.Data.Types.Enum.Package;

namespace Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Combo
{
	public class BBComboTask : ActionPackageTask
	{
		#region Methods: Public

		public BBComboTask(GameContext gameContext) : base(gameContext)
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

			AnimationTimeline cursorActionTimeline = _animationProviderService.GetTimeline();
			// Differs from BBoosterTask only in passing true as the third argument.
			BBoosterActivationEffect effect = _effectProviderService.GetBBoosterActivationEffect(cursorUnit.color, cursorPosition, true, true);
			cursorActionTimeline.Insert(0f, effect);

			int packageUnitsCount = _packageUnits.Count;
			for (int i = 0; i < packageUnitsCount; i++)
			{
				AnimationTimeline actionTimeline = HandleAction(_packageUnits[i], true, true, true);
				// All units share one offset, so the whole area reacts at once.
				cursorActionTimeline.Insert(EffectConfigs.BBoosterActivationActionTime, actionTimeline);
			}

			_packageTimeline.Insert(0f, cursorActionTimeline);
		}

		#endregion

		#endregion
	}
}
