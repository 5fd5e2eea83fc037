/*
 * Plays a line-clearing power-up: a moving actor crosses a full row or column while each unit's
 * removal is timed to when the sweep reaches its cell. The line and its length come from the first
 * unit's position and the core's tile count. The sweep runs from one cell before the first tile to
 * one cell past the last, with start and end effects at those two points.
 */
#region Usings

using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Base;
using Modules.Game.Core.Controller.Visual.Impl.Effects.PowerUp;
using Modules.Game.Core.Data.Types.Const.Animation;
using Modules.Game.Core.Data.Types.Const.Layer;
using Modules.Game.Core.Data.Types.Enum.Package;

#endregion

namespace Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.PowerUp
{
    public class RemoveLinePowerupTask : ActionPackageTask
    {
        #region Constructors

        public RemoveLinePowerupTask(GameContext gameContext) : base(gameContext)
        {
        }

        #endregion

        #region ActionPackageTask implementation

        protected override void Initialize()
        {
            base.Initialize();

            _packageScoresType = PackageScoresHandlingType.UnitCenter;
        }

        protected override void HandlePackage()
        {
            // Any power type other than POWER_UP_LINE_HOR is treated as vertical. The package must
            // hold at least one unit.
            var isHorizontal = _package.typePower == m3core.v3.type.TypePower.POWER_UP_LINE_HOR;
            var firstAction = _package.packageUnits[0];
            var position = firstAction.getPosition;

            int sentinelValue;
            if (isHorizontal)
            {
                var tilesCountInRow = _coreProviderService.GetTilesAtRow(position.i).Count;
                sentinelValue = tilesCountInRow;
            }
            else
            {
                var tilesCountInCol = _coreProviderService.GetTilesAtCol(position.j).Count;
                sentinelValue = tilesCountInCol;
            }

            // Both ends lie outside the board: index -1 is one cell before the first tile, and
            // sentinelValue, the tile count, is one past the last tile.
            var startPos = isHorizontal
                ? new m3core.v3.cmp.PVector2(position.i, -1)
                : new m3core.v3.cmp.PVector2(-1, position.j);

            var endPos = isHorizontal
                ? new m3core.v3.cmp.PVector2(position.i, sentinelValue)
                : new m3core.v3.cmp.PVector2(sentinelValue, position.j);

            var endPosWorld = _gridService.GetPosition(endPos);
            endPosWorld.z = SortingLayers.RemoveLinePowerupEffect;

            var timeline = _animationProviderService.GetTimeline();

            // start effect
            var effect1 = _effectProviderService.GetRemoveLinePowerupEffect(startPos, isHorizontal, true);
            timeline.Insert(0f, effect1);

            // end effect
            var effect2 = _effectProviderService.GetRemoveLinePowerupEffect(endPos, isHorizontal, false);
            // The end effect starts 0.1 before the sweep duration ends.
            timeline.Insert(EffectConfigs.RemoveLinePowerupDuration - 0.1f, effect2);

            var robotAnimation1 = _animationProviderService.GetBoerMoveAnimation(effect1.EffectActor, endPosWorld);
            timeline.Insert(EffectConfigs.RemoveLinePowerupMoveDelayTime, robotAnimation1);

            // Dividing by count + 1 spreads the duration over the steps from -1 to the far end.
            // With 8 tiles and a duration of 0.9, each cell takes 0.1, so a unit at index 3 starts
            // at RemoveLinePowerupActionDelayTime + 0.3.
            var intervalDuration = EffectConfigs.RemoveLinePowerupDuration / (sentinelValue + 1);

            for (int i = 0, count = _packageUnits.Count; i < count; i++)
            {
                var actionTimeline = HandleAction(_packageUnits[i]);

                int durationPart;
                if (isHorizontal)
                {
                    // Horizontal sweeps are timed by column index j and vertical ones by row index
                    // i, matching GetTilesAtRow(i) and GetTilesAtCol(j) above.
                    durationPart = _packageUnits[i].getPosition.j;
                }
                else
                {
                    durationPart = _packageUnits[i].getPosition.i;
                }

                timeline.Insert(EffectConfigs.RemoveLinePowerupActionDelayTime + durationPart * intervalDuration, actionTimeline);
            }

            _packageTimeline.Insert(0f, timeline);
        }

        #endregion
    }
}
