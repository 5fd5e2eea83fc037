/*
 * Builds the task that plays out one package from the core. Each method creates its task on the
 * game context, calls Setup with the package and then, for most kinds, sets a label from
 * LabelType: matches get passive-package labels, boosters and combos active-package labels, and
 * power-ups labels of their own. The fireworks, plague-grow and bottom-row tasks come back with no
 * label set. None of the methods starts the task; it can be handed to the task manager's Start.
 */
using m3core.v3.cmp;
using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Task.Base;
using Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Booster;
using Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.BottomRow;
using Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Combo;
using Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Fireworks;
using Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Match;
using Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Plague;
using Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.PowerUp;
using Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Powerup;
using Modules.Game.Core.Service.Base;

namespace Modules.Game.Core.Service.Task
{
    /// <summary>
    /// Makes the task that shows one package of the core, labelled by its kind for the
    /// application's reactions.
    /// </summary>
    public class TaskProviderService : ServiceBase
    {
        public TaskProviderService(GameContext gameContext) : base(gameContext)
        {
        }

        /// <summary>
        /// Across the four match tasks the passive label runs plain for Match3, then line, pattern
        /// and group for Match4, Match5 and MatchLT.
        /// </summary>
        public GameTask GetMatch3Task(Package package)
        {
            var task = new Match3Task(_gameContext);
            task.Setup(package);
            task.SetLabel(LabelType.LABEL_ACTION_PACKAGE_PASSIVE);
            return task;
        }

        public GameTask GetMatch4Task(Package package)
        {
            var task = new Match4Task(_gameContext);
            task.Setup(package);
            task.SetLabel(LabelType.LABEL_ACTION_PACKAGE_PASSIVE_LINE);
            return task;
        }

        public GameTask GetMatch5Task(Package package)
        {
            var task = new Match5Task(_gameContext);
            task.Setup(package);
            task.SetLabel(LabelType.LABEL_ACTION_PACKAGE_PASSIVE_PATTERN);
            return task;
        }

        public GameTask GetMatchLTTask(Package package)
        {
            var task = new MatchLTTask(_gameContext);
            task.Setup(package);
            task.SetLabel(LabelType.LABEL_ACTION_PACKAGE_PASSIVE_GROUP);
            return task;
        }

        /// <summary>
        /// The single boosters HV, B and S take the active line, group and pattern labels in that
        /// order.
        /// </summary>
        public GameTask GetHVBoosterTask(Package package)
        {
            var task = new HVBoosterTask(_gameContext);
            task.Setup(package);
            task.SetLabel(LabelType.LABEL_ACTION_PACKAGE_ACTIVE_LINE);
            return task;
        }

        public GameTask GetBBoosterTask(Package package)
        {
            var task = new BBoosterTask(_gameContext);
            task.Setup(package);
            task.SetLabel(LabelType.LABEL_ACTION_PACKAGE_ACTIVE_GROUP);
            return task;
        }

        public GameTask GetSBoosterTask(Package package)
        {
            var task = new SBoosterTask(_gameContext);
            task.Setup(package);
            task.SetLabel(LabelType.LABEL_ACTION_PACKAGE_ACTIVE_PATTERN);
            return task;
        }

        /// <summary>
        /// Every combo task takes an active group label, told apart by a two-letter suffix.
        /// </summary>
        public GameTask GetHVHVComboTask(Package package)
        {
            var task = new HVHVComboTask(_gameContext);
            task.Setup(package);
            task.SetLabel(LabelType.LABEL_ACTION_PACKAGE_ACTIVE_GROUP_HH);
            return task;
        }

        public GameTask GetHVBComboTask(Package package)
        {
            var task = new HVBComboTask(_gameContext);
            task.Setup(package);
            task.SetLabel(LabelType.LABEL_ACTION_PACKAGE_ACTIVE_GROUP_HB);
            return task;
        }

        public GameTask GetBCComboTask(Package package)
        {
            var task = new BCComboTask(_gameContext);
            task.Setup(package);
            task.SetLabel(LabelType.LABEL_ACTION_PACKAGE_ACTIVE_GROUP_BB);
            return task;
        }

        public GameTask GetHVSComboTask(Package package)
        {
            var task = new HVSComboTask(_gameContext);
            task.Setup(package);
            task.SetLabel(LabelType.LABEL_ACTION_PACKAGE_ACTIVE_GROUP_HS);
            return task;
        }

        public GameTask GetBBComboTask(Package package)
        {
            var task = new BBComboTask(_gameContext);
            task.Setup(package);
            task.SetLabel(LabelType.LABEL_ACTION_PACKAGE_ACTIVE_GROUP_BB);
            return task;
        }

        public GameTask GetBSComboTask(Package package)
        {
            var task = new BSComboTask(_gameContext);
            task.Setup(package);
            task.SetLabel(LabelType.LABEL_ACTION_PACKAGE_ACTIVE_GROUP_BS);
            return task;
        }

        public GameTask GetSSComboTask(Package package)
        {
            var task = new SSComboTask(_gameContext);
            task.Setup(package);
            task.SetLabel(LabelType.LABEL_ACTION_PACKAGE_ACTIVE_GROUP_SS);
            return task;
        }

        /// <summary>
        /// No SetLabel call here, so the task keeps whatever label it has otherwise.
        /// </summary>
        public GameTask GetFireworksTask(Package package)
        {
            var task = new FireworksTask(_gameContext);
            task.Setup(package);
            return task;
        }

        /// <summary>
        /// Left without a label, like the fireworks and bottom-row tasks.
        /// </summary>
        public GameTask GetPlagueGrowTask(Package package)
        {
            var task = new PlagueGrowTask(_gameContext);
            task.Setup(package);
            return task;
        }

        public GameTask GetBottomRowTask(Package package)
        {
            var task = new BottomRowTask(_gameContext);
            task.Setup(package);
            return task;
        }

        /// <summary>
        /// Each power-up task takes the action label named after its power-up rather than a package
        /// label.
        /// </summary>
        public GameTask GetRemoveOnePowerupTask(Package package)
        {
            var task = new RemoveOnePowerupTask(_gameContext);
            task.Setup(package);
            task.SetLabel(LabelType.LABEL_ACTION_REMOVE_ONE);
            return task;
        }

        public GameTask GetRemoveLinePowerupTask(Package package)
        {
            var task = new RemoveLinePowerupTask(_gameContext);
            task.Setup(package);
            task.SetLabel(LabelType.LABEL_ACTION_REMOVE_LINE);
            return task;
        }

        public GameTask GetRemove3Group3X3PowerupTask(Package package)
        {
            var task = new Remove3Group3x3PowerupTask(_gameContext);
            task.Setup(package);
            task.SetLabel(LabelType.LABEL_ACTION_REMOVE_GROUP);
            return task;
        }

        public GameTask GetSwapTwoPowerupTask(Package package)
        {
            var task = new SwapTwoPowerupTask(_gameContext);
            task.Setup(package);
            task.SetLabel(LabelType.LABEL_ACTION_SWAP_TWO);
            return task;
        }

        /// <summary>
        /// The one factory that takes a PackagePowerUpShuffle instead of a plain Package.
        /// </summary>
        public GameTask GetShufflePowerupTask(PackagePowerUpShuffle package)
        {
            var task = new ShufflePowerupTask(_gameContext);
            task.Setup(package);
            task.SetLabel(LabelType.LABEL_ACTION_SHUFFLE);
            return task;
        }
    }
}
