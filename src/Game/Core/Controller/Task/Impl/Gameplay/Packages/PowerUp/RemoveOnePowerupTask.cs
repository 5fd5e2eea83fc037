/*
 * Plays a power-up that removes a single unit: an effect in the unit's color appears at its grid
 * position, and the unit's removal action follows at RemoveOnePowerupActionTime.
 */
#region Usings

using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Base;
using Modules.Game.Core.Data.Types.Const.Animation;
using Modules.Game.Core.Data.Types.Const.Layer;
using Modules.Game.Core.Data.Types.Enum.Package;

#endregion

namespace Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.PowerUp
{
    public class RemoveOnePowerupTask : ActionPackageTask
    {
        #region Constructors

        public RemoveOnePowerupTask(GameContext gameContext) : base(gameContext)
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
            // Only the first unit is used. The list must not be empty, and any further units are
            // not animated here.
            var firstAction = _packageUnits[0];
            var placementCenter = firstAction.getPosition;

            var timeline = _animationProviderService.GetTimeline();

            var effect = _effectProviderService.GetRemoveOnePowerupEffect(firstAction.color, placementCenter, true);
            timeline.Insert(0f, effect);

            var actionTimeline = HandleAction(firstAction);
            // The action is offset so that the effect has played for that long before the unit is
            // removed.
            timeline.Insert(EffectConfigs.RemoveOnePowerupActionTime, actionTimeline);

            _packageTimeline.Insert(0f, timeline);
        }

        #endregion
    }
}
