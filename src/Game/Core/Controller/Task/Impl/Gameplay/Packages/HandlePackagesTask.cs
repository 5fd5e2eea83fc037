/*
 * Works through a list of gameplay packages one per tick, starting a dedicated task for each, and
 * finishes once enough of them report success. Setup puts the list into the shared handling model.
 * Initialize takes the expected count from the core provider, zeroes the handled count and
 * subscribes to the per-package success signal. Each TickEnter removes the first package from the
 * list and maps its package type, plus its match shape or power type, to a task from the task
 * provider, which the task manager then starts. Each success raises the handled count until the
 * model reports completion; Complete then dispatches the all-packages signal, and Release
 * unsubscribes and drops the list.
 */
#region Usings

using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.type;
using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Task.Base;

#endregion

// ReSharper disable All

namespace Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages
{
    public class HandlePackagesTask : GameTask
    {
        #region Constructors

        public HandlePackagesTask(GameContext gameContext) : base(gameContext)
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Must be called before the task is initialized, because Initialize reads this list to get
        /// the expected count. Packages are then removed one by one from the list the model holds.
        /// </summary>
        public void Setup(List<IPackage> packages)
        {
            _handlingModel.HandlingPackages = packages;
        }

        #endregion

        #region GameTask implementation

        protected override void Initialize()
        {
            base.Initialize();

            var packages = _handlingModel.HandlingPackages;
            // The target is the core's count of unpacked packages in the list, not simply the
            // list's Count, so the two values can differ.
            var unpackedPackagesCount = _coreProviderService.GetUnpackedPackagesCount(packages);

            _handlingModel.NeedHandlePackagesCount = unpackedPackagesCount;
            // The model is shared, so the counter is zeroed here rather than relying on a value
            // left over from before.
            _handlingModel.HandledPackagedCount = 0;

            // Subscribed before the first tick starts any package task, so no success is missed;
            // Release removes this same listener.
            _packageHandlingSuccessSignal.AddListener(PackageHandlingSuccess);
        }

        protected override void TickEnter(float deltaTime)
        {
            var packages = _handlingModel.HandlingPackages;
            // At most one package is started per tick, so with three packages the last one starts
            // on the third tick. A null or empty list starts nothing, and the tick goes straight
            // to the base.
            if (packages != null && packages.Count > 0)
            {
                var package = packages[0];
                // The package is removed before it is handled, so a package whose type maps to no
                // task is still consumed and is never retried.
                packages.RemoveAt(0);
                HandlePackage(package);
            }

            base.TickEnter(deltaTime);
        }

        protected override void Complete()
        {
            // Tells listeners of the batch-level signal that the whole list has been handled.
            _packagesHandlingSuccessSignal.Dispatch();
        }

        protected override void Release()
        {
            _packageHandlingSuccessSignal.RemoveListener(PackageHandlingSuccess);
            // With the list cleared, a later run needs a fresh Setup call.
            _handlingModel.HandlingPackages = null;

            base.Release();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Picks the concrete task in two steps: first by package type, then by match shape or
        /// power type within that group. Match, booster and combo packages must be Package
        /// instances, or the method returns without starting anything. Any combination without a
        /// case leaves packageTask null, so nothing is started.
        /// </summary>
        private void HandlePackage(IPackage package)
        {
            var typePackage = package.typePackage;
            var typePower = package.typePower;
            GameTask packageTask = null;

            switch (typePackage)
            {
                case TypeActionPackage.MATCH:
                {
                    var p = package as Package;
                    if (p == null) return;

                    var typeMatch = p.typeMatch;

                    switch (typeMatch)
                    {
                        case TypeMatchShape.MASK_MATCH3:
                            packageTask = _taskProviderService.GetMatch3Task(p);
                            break;
                        case TypeMatchShape.MASK_MATCH4_HOR:
                        case TypeMatchShape.MASK_MATCH4_VER:
                            packageTask = _taskProviderService.GetMatch4Task(p);
                            break;
                        case TypeMatchShape.MASK_T:
                        case TypeMatchShape.MASK_L:
                            packageTask = _taskProviderService.GetMatchLTTask(p);
                            break;
                        case TypeMatchShape.MASK_MATCH5_HOR:
                        case TypeMatchShape.MASK_MATCH5_VER:
                            packageTask = _taskProviderService.GetMatch5Task(p);
                            break;
                    }

                    break;
                }

                case TypeActionPackage.BOOSTER:
                {
                    var p = package as Package;
                    if (p == null) return;

                    switch (typePower)
                    {
                        case TypePower.BOOSTER_LINE_VER:
                        case TypePower.BOOSTER_LINE_HOR:
                            packageTask = _taskProviderService.GetHVBoosterTask(p);
                            break;
                        case TypePower.BOOSTER_BOMB_3x3:
                            packageTask = _taskProviderService.GetBBoosterTask(p);
                            break;
                        case TypePower.BOOSTER_SUPER:
                            packageTask = _taskProviderService.GetSBoosterTask(p);
                            break;
                    }

                    break;
                }

                case TypeActionPackage.BOOSTER_COMBO:
                {
                    var p = package as Package;
                    if (p == null) return;

                    switch (typePower)
                    {
                        case TypePower.COMBO_CROSS_LINE:
                            packageTask = _taskProviderService.GetHVHVComboTask(p);
                            break;
                        case TypePower.COMBO_LINE_3_HOR:
                        case TypePower.COMBO_LINE_3_VER:
                            packageTask = _taskProviderService.GetHVBComboTask(p);
                            break;
                        case TypePower.COMBO_BIG_BOMB:
                            packageTask = _taskProviderService.GetBCComboTask(p);
                            break;
                        case TypePower.COMBO_BOMB_6x5:
                        case TypePower.COMBO_BOMB_5x6:
                            packageTask = _taskProviderService.GetBBComboTask(p);
                            break;
                        case TypePower.COMBO_SUPER_LINES:
                            packageTask = _taskProviderService.GetHVSComboTask(p);
                            break;
                        case TypePower.COMBO_SUPER_BOMB:
                            packageTask = _taskProviderService.GetBSComboTask(p);
                            break;
                        case TypePower.COMBO_SUPER_DUPER:
                            packageTask = _taskProviderService.GetSSComboTask(p);
                            break;
                    }

                    break;
                }

                // Power-up, fireworks, plague and bottom-row packages are passed on through an
                // unchecked as-cast, so a package of another class reaches the provider as null.
                // Only shuffle casts to PackagePowerUpShuffle.
                case TypeActionPackage.POWER_UP:
                {
                    switch (typePower)
                    {
                        case TypePower.POWER_UP_REMOVE_ONE:
                            packageTask = _taskProviderService.GetRemoveOnePowerupTask(package as Package);
                            break;
                        case TypePower.POWER_UP_LINE_HOR:
                        case TypePower.POWER_UP_LINE_VER:
                            packageTask = _taskProviderService.GetRemoveLinePowerupTask(package as Package);
                            break;
                        case TypePower.POWER_UP_AREA_3:
                            packageTask = _taskProviderService.GetRemove3Group3X3PowerupTask(package as Package);
                            break;
                        case TypePower.POWER_UP_SWAP:
                            packageTask = _taskProviderService.GetSwapTwoPowerupTask(package as Package);
                            break;
                        case TypePower.POWER_UP_SHUFFLE:
                            packageTask = _taskProviderService.GetShufflePowerupTask(package as PackagePowerUpShuffle);
                            break;
                    }

                    break;
                }

                case TypeActionPackage.FIREWORKS:
                {
                    packageTask = _taskProviderService.GetFireworksTask(package as Package);
                    break;
                }

                case TypeActionPackage.PLAGUE_GROW:
                {
                    packageTask = _taskProviderService.GetPlagueGrowTask(package as Package);
                    break;
                }

                case TypeActionPackage.GRAB_BOOTS:
                {
                    packageTask = _taskProviderService.GetBottomRowTask(package as Package);
                    break;
                }
            }

            // Started tasks such as ShufflePowerupTask report back in their Complete through the
            // package success signal that PackageHandlingSuccess listens to.
            if (packageTask != null)
            {
                _taskManagerService.Start(packageTask);
            }
        }

        private void PackageHandlingSuccess(IPackage package)
        {
            // A null package is ignored and does not count toward completion.
            if (package == null) return;

            var model = _handlingModel;
            model.HandledPackagedCount += 1;

            // The model's completion flag is read after every increment. Once it is true, the
            // condition flag set here ends the task's waiting.
            if (model.HandlingPackagesComplete)
            {
                _conditionComplete = true;
            }
        }

        #endregion
    }
}
