/*
 * Animates a shuffle power-up by flying each unit's view from its old cell to its new one inside a
 * temporary container, alongside a shuffle effect at a fixed position. Unlike the action-based
 * tasks, it derives from PackageTask directly. Setup must therefore supply the package, Run
 * announces the start and then builds the animation, and Complete reports success for this
 * package. The task waits for the animation timeline to finish, and Release empties and removes
 * the container.
 */
#region Usings

using System.Collections.Generic;
using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Base;
using Modules.Game.Core.Controller.Visual.Base.Timeline;
using Modules.Game.Core.Controller.Visual.Base.Types;
using Modules.Game.Core.Controller.Visual.Impl.Animations.Move;
using Modules.Game.Core.Controller.Visual.Impl.Effects.PowerUp;
using Modules.Game.Core.Data.Types.Const.Animation;
using Modules.Game.Core.Data.Types.Const.Layer;
using Modules.Game.Core.View.Actor.Base;
using Modules.Game.Core.View.Actor.Extensions;
using Modules.Game.Core.View.Actor.Views;

using UnityEngine;
using m3core.v3.cmp;

#endregion

namespace Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.PowerUp
{
    public class ShufflePowerupTask : PackageTask
    {
        #region Fields

        protected PackagePowerUpShuffle _package;
        protected List<ShuffleUnit> _packageUnits;
        protected GameActor _powerUpContainer;

        #endregion

        #region Constructors

        public ShufflePowerupTask(GameContext gameContext) : base(gameContext)
        {
        }

        #endregion

        #region Public methods

        public void Setup(PackagePowerUpShuffle package)
        {
            _package = package;
            _packageUnits = package.units;
        }

        #endregion

        #region GameTask implementation

        protected override void Initialize()
        {
            base.Initialize();

            _powerUpContainer = _actorProviderService.GetContainer();
            // The container's depth is set once, before any view is added to it.
            _powerUpContainer.SetLocalZ(SortingLayers.CaseShuffleAnimation);
        }

        protected override void Run()
        {
            _packageHandlingStartedSignal.Dispatch(_package);
            HandlePackage();
        }

        protected override void Complete()
        {
            _packageHandlingSuccessSignal.Dispatch(_package);
        }

        protected override void Release()
        {
            _actorContainerService.RemoveAllFromContainer(_powerUpContainer);
            _actorManagerService.Remove(_powerUpContainer, false);

            _package = null;

            base.Release();
        }

        #endregion

        #region PackageTask implementation

        protected override void HandlePackage()
        {
            var movesTimeline = _animationProviderService.GetTimeline();

            var totalPoints = 6;
            var targetPath = new Vector3[totalPoints];
            targetPath[0] = Vector3.zero;

            var effectPosition = new Vector3(0f, 2.5f, SortingLayers.ShufflePowerupEffect);

            int tilesCountInRow = _coreProviderService.GetTilesAtRow(0).Count;

            for (int i = 0, count = _packageUnits.Count; i < count; i++)
            {
                var packageUnit = _packageUnits[i];
                var gElementA = packageUnit.gElementA;
                var unitPosition = gElementA.position;
                PVector2 moveToPosition = packageUnit.finishPos;

                var startPositionWorld = _gridService.GetPosition(unitPosition);
                // The first path point is the start cell pushed 2.2 units outward, along the
                // direction from the world origin. A cell exactly at the origin has a zero
                // direction and stays in place.
                targetPath[0] = startPositionWorld + startPositionWorld.normalized * 2.2f;

                var endPositionWorld = _gridService.GetPosition(moveToPosition);
                targetPath[1] = endPositionWorld;
                // Points 2 to 5 overshoot back by 0.7, return, overshoot forward by 0.33 and
                // return again, so the view settles on its target with a short wobble.
                targetPath[2] = endPositionWorld - startPositionWorld.normalized * 0.7f;
                targetPath[3] = endPositionWorld;
                targetPath[4] = endPositionWorld + startPositionWorld.normalized * 0.33f;
                targetPath[5] = endPositionWorld;

                var unitView = _elementViewProviderService.GetView(gElementA);
                // Release later empties this container with a single RemoveAllFromContainer call.
                _actorContainerService.AddToContainer(_powerUpContainer, unitView);

                var powerupMoveAnimation = _animationProviderService.GetShufflePowerupMovePathAnimation(unitView, targetPath);

                // The delay uses the tile count of row 0 minus the unit's column, so higher
                // columns start sooner. With 8 tiles, a unit in column 5 starts after 3 intervals
                // and one in column 0 after 8.
                movesTimeline.Insert((tilesCountInRow - unitPosition.j) * EffectConfigs.ShufflePowerupInterval, powerupMoveAnimation);
            }

            var effect = _effectProviderService.GetShufflePowerupEffect(effectPosition);

            var timeline = _animationProviderService.GetTimeline();
            timeline.Insert(0f, effect);
            timeline.Insert(EffectConfigs.ShufflePowerupStartTime, movesTimeline);

            // The completion condition is set only when the whole timeline, effect included, has
            // finished.
            timeline.SetOnComplete(a => { _conditionComplete = true; });

            _animationManagerService.Start(timeline);
        }

        #endregion
    }
}
