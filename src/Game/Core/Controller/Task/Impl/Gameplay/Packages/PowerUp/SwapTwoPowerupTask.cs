/*
 * Plays the swap power-up for two units: two effects appear at the two cells, pick up the element
 * views, move, and put them down, all on one timeline. It derives from PackageTask, so Setup
 * supplies the package, Run announces the start before building the animation, and Complete
 * reports success once the timeline finishes. The package must hold at least two units, and only
 * the first two are used.
 */
#region Usings

using System.Collections.Generic;
using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Task.Base.Types;
using Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Base;
using Modules.Game.Core.Controller.Visual.Base.Types;
using Modules.Game.Core.Controller.Visual.Impl.Effects.PowerUp;
using Modules.Game.Core.Data.Types.Const.Animation;
using Modules.Game.Core.Data.Types.Const.Layer;
using Modules.Game.Core.View.Actor.Extensions;
using Modules.Game.Core.View.Actor.Views;
using m3core.v3.game.api;

using UnityEngine;
using m3core.v3.cmp;

#endregion

namespace Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Powerup
{
    public class SwapTwoPowerupTask : PackageTask
    {
        #region Fields

        protected Package _package;
        protected List<ActionUnit> _packageUnits;

        #endregion

        #region Constructors

        public SwapTwoPowerupTask(GameContext gameContext) : base(gameContext)
        {
        }

        #endregion

        #region Public methods

        public void Setup(Package package)
        {
            _package = package;
            _packageUnits = package.packageUnits;
        }

        #endregion

        #region GameTask implementation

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
            _package = null;

            base.Release();
        }

        #endregion

        #region PackageTask implementation

        protected override void HandlePackage()
        {
            var firstUnit = _packageUnits[0];
            var secondUnit = _packageUnits[1];


            var element1 = firstUnit.element;
            // Positions are read once, here. The callbacks below use the captured world positions,
            // not the elements' positions at callback time.
            var firstPosition = element1.position;

            var element2 = secondUnit.element;
            var secondPosition = element2.position;

            var firstEndPositionWorld = _gridService.GetPosition(firstPosition);
            var secondEndPositionWorld = _gridService.GetPosition(secondPosition);

            var elementView1 = _elementViewProviderService.GetView(element1);
            var elementView2 = _elementViewProviderService.GetView(element2);

            var timeline = _animationProviderService.GetTimeline();

            // The first effect starts at the second element's cell and later ends at the first
            // element's cell; the second effect does the reverse, so each one crosses to the other
            // cell.
            var swapEffect1 = _effectProviderService.GetSwapTwoPowerupEffect(secondPosition, true);
            timeline.Insert(0f, swapEffect1);

            var swapEffect2 = _effectProviderService.GetSwapTwoPowerupEffect(firstPosition, true);
            timeline.Insert(0f, swapEffect2);

            timeline.InsertCallback(EffectConfigs.SwapTwoPowerupGetTime, a =>
            {
                // At SwapTwoPowerupGetTime each effect takes hold of a view: the one at the second
                // cell takes element1's view, and the one at the first cell takes element2's.
                swapEffect1.SetTarget(elementView1);
                swapEffect2.SetTarget(elementView2);
            });

            timeline.InsertCallback(EffectConfigs.SwapTwoPowerupHideTime, a =>
            {
                // At SwapTwoPowerupHideTime both effects jump straight to their end cells instead
                // of tweening there.
                swapEffect1.EffectActor.SetLocalXY(firstEndPositionWorld.x, firstEndPositionWorld.y);
                swapEffect2.EffectActor.SetLocalXY(secondEndPositionWorld.x, secondEndPositionWorld.y);
            });

            timeline.InsertCallback(EffectConfigs.SwapTwoPowerupPutTime, a =>
            {
                // The views are let go at SwapTwoPowerupPutTime, after the jump.
                swapEffect1.ResetTarget();
                swapEffect2.ResetTarget();
            });

            timeline.SetOnComplete(a => { _conditionComplete = true; });

            _animationManagerService.Start(timeline);
        }

        #endregion
    }
}
