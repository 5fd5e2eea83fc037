/*
 * Handles a bottom-row package with the base layout, so all units animate together from time 0,
 * and switches scores to one animation per unit.
 */
using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Base;
using Modules.Game.Core.Data.Types.Enum.Package;

namespace Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.BottomRow
{
    public class BottomRowTask : ActionPackageTask
    {
        #region Methods: Public

        public BottomRowTask(GameContext gameContext) : base(gameContext)
        {

        }

        #endregion

        #region Methods: Protected

        protected override void Initialize()
        {
            base.Initialize();
            
            _packageScoresType = PackageScoresHandlingType.UnitCenter;
        }

        #endregion
    }
}
