/*
 * Plays a plague growth package with the base action handling, placing its scores at unit centers
 * instead of at a match center.
 */
#region Usings

using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Base;
using Modules.Game.Core.Data.Types.Enum.Package;

#endregion

namespace Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Plague
{
    public class PlagueGrowTask : ActionPackageTask
    {
        #region Constructors

        public PlagueGrowTask(GameContext gameContext) : base(gameContext)
        {
        }

        #endregion

        #region ActionPackageTask implementation

        protected override void Initialize()
        {
            base.Initialize();

            // Assigned after base.Initialize, so this score placement holds for the rest of the
            // task.
            _packageScoresType = PackageScoresHandlingType.UnitCenter;
        }

        #endregion
    }
}
