/*
 * Animates a combo of a line booster and a bomb as up to three parallel line effects around a
 * central bomb effect. It sorts the two cursors by power and centers everything on the first
 * cursor's cell. It shows the bomb effect there and a line effect in the line cursor's direction
 * and color. It adds line effects one cell to either side only when some package unit lies on that
 * side's index. All units then start their full action timelines at
 * EffectConfigs.BBoosterActivationActionTime.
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
	public class HVBComboTask : ActionPackageTask
	{
		#region Methods: Public

		public HVBComboTask(GameContext gameContext) : base(gameContext)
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
			ActionUnit hvCursorUnit;
			ActionUnit bCursorUnit;
			// The cursor whose element has BOOSTER_BOMB_3x3 power becomes the bomb cursor; if the
			// first one does not, the second one is taken as the bomb. Exactly two cursors are
			// read.
			if (_package.cursorsUnits[0].element.power == TypePower.BOOSTER_BOMB_3x3)
			{
				hvCursorUnit = _package.cursorsUnits[1].packageUnit;
				bCursorUnit = _package.cursorsUnits[0].packageUnit;
			}
			else
			{
				hvCursorUnit = _package.cursorsUnits[0].packageUnit;
				bCursorUnit = _package.cursorsUnits[1].packageUnit;
			}
			// positions[1] is the center, which is always the first cursor's cell whichever cursor
			// is the bomb; positions 0 and 2 are its neighbors.
			PVector2[] positions = new PVector2[3];
			positions[1] = _package.cursorsUnits[0].packageUnit.getPosition;

			bool isDirectionHorizontal = hvCursorUnit.element.power == TypePower.BOOSTER_LINE_HOR;
			int hvColor = hvCursorUnit.color;
			// Horizontal offsets i by one and vertical offsets j. Example: a center at (4,2) with
			// a horizontal line gives (3,2) and (5,2).
			if (isDirectionHorizontal)
			{
				positions[0] = new PVector2(positions[1].i - 1, positions[1].j);
				positions[2] = new PVector2(positions[1].i + 1, positions[1].j);
			}
			else
			{
				positions[0] = new PVector2(positions[1].i, positions[1].j - 1);
				positions[2] = new PVector2(positions[1].i, positions[1].j + 1);
			}

			AnimationTimeline timeline = _animationProviderService.GetTimeline();
			BBoosterActivationEffect bbEffect = _effectProviderService.GetBBoosterActivationEffect(bCursorUnit.color, positions[1], false, true);
			timeline.Insert(0f, bbEffect);

			// The center line always plays. The sides start off and are switched on by the scan
			// below.
			bool[] needActivationEffects = new bool[3];
			needActivationEffects[0] = false;
			needActivationEffects[1] = true;
			needActivationEffects[2] = false;

			int packageUnitsCount = _packageUnits.Count;
			for (int i = 0; i < packageUnitsCount; i++)
			{
				if (isDirectionHorizontal)
				{
					// A side is switched on if any unit shares its i index (horizontal) or its j
					// index (vertical).
					needActivationEffects[0] |= positions[0].i == _packageUnits[i].getPosition.i;
					needActivationEffects[2] |= positions[2].i == _packageUnits[i].getPosition.i;
				}
				else
				{
					needActivationEffects[0] |= positions[0].j == _packageUnits[i].getPosition.j;
					needActivationEffects[2] |= positions[2].j == _packageUnits[i].getPosition.j;
				}
			}

			for (int i = 0; i < 3; i++)
			{
				if (needActivationEffects[i])
				{
					HVBoosterActivationEffect hvEffect = _effectProviderService.GetHVBoosterActivationEffect(hvColor, positions[i], isDirectionHorizontal, true);
					timeline.Insert(0f, hvEffect);
				}
			}

			for (int i = 0; i < packageUnitsCount; i++)
			{
				AnimationTimeline actionTimeline = HandleAction(_packageUnits[i], true, true, true);
				timeline.Insert(EffectConfigs.BBoosterActivationActionTime, actionTimeline);
			}

			_packageTimeline.Insert(0f, timeline);
		}

		#endregion

		#endregion
	}
}
