/*
 * Handles a horizontal or vertical five-in-a-row match package with the inherited handling,
 * differing only in match-center score placement.
 */
#region Usings

using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Base;
using Modules.Game.Core.Data.Types.Enum.Package;

#endregion

namespace Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Match
{
    public class Match5Task : ActionPackageTask
    {
        #region Constructors

        public Match5Task(GameContext gameContext) : base(gameContext)
        {
        }

        #endregion

        #region ActionPackageTask implementation

        protected override void Initialize()
        {
            base.Initialize();

            // Assigned after the base initialization, so this value is the one that stays.
            _packageScoresType = PackageScoresHandlingType.MatchCenter;
        }

        #endregion
    }
}
