/*
 * Plays a power-up that clears several separate groups of units, each with its own effect at the
 * group's grid position. Initialize reads the groups from the package, which must be a
 * FrobscottlePackage, and stores one world position per group key. HandlePackage then builds one
 * sub-timeline per group and staggers those sub-timelines on the package timeline.
 */
using System.Collections.Generic;
using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.Base;
using Modules.Game.Core.Data.Types.Const.Animation;
using Modules.Game.Core.Data.Types.Const.Layer;
using Modules.Game.Core.Data.Types.Enum.Package;
using UnityEngine;

namespace Modules.Game.Core.Controller.Task.Impl.Gameplay.Packages.PowerUp
{
    public class Remove3Group3x3PowerupTask : ActionPackageTask
    {
        /// <summary>
        /// Units keyed by group id; the same key looks up that group's effect position in
        /// _placementCenters.
        /// </summary>
        protected Dictionary<int, List<m3core.v3.cmp.ActionUnit>> _packageUnitsGroups;
        protected Dictionary<int, Vector3> _placementCenters;

        public Remove3Group3x3PowerupTask(GameContext gameContext) : base(gameContext)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();

            _packageUnitsGroups = ((m3core.v3.cmp.FrobscottlePackage) _package).frobscottleParts;

            _placementCenters = new Dictionary<int, Vector3>();
            foreach (var kv in _packageUnitsGroups)
            {
                // The position is computed from the group's whole unit list at the effect's
                // sorting layer, so each effect is placed from its own group's cells.
                _placementCenters[kv.Key] = _gridService.GetPosition(kv.Value, SortingLayers.Remove3Group3x3PowerupEffect);
            }

            _packageScoresType = PackageScoresHandlingType.UnitCenter;
        }

        protected override void Release()
        {
            _packageUnitsGroups = null;
            _placementCenters = null;

            base.Release();
        }

        protected override void HandlePackage()
        {
            var groupIndex = 0;

            foreach (var kv in _packageUnitsGroups)
            {
                var packageUnits = kv.Value;
                var uniqueId = kv.Key;
                var placementCenter = _placementCenters[uniqueId];

                var timeline = _animationProviderService.GetTimeline();

                var effect = _effectProviderService.GetRemove3Group3x3PowerupEffect(placementCenter);
                timeline.Insert(0f, effect);

                for (int i = 0, count = packageUnits.Count; i < count; i++)
                {
                    var action = HandleAction(packageUnits[i]);
                    timeline.Insert(EffectConfigs.Remove3Group3x3PowerupActionTime, action);
                }

                // Within a group, the effect starts at 0 and every unit action starts at
                // Remove3Group3x3PowerupActionTime. Groups start one interval apart in dictionary
                // enumeration order, so the third group visited starts at 2 ×
                // Remove3Group3x3PowerupInterval.
                var groupStartTime = groupIndex * EffectConfigs.Remove3Group3x3PowerupInterval;
                groupIndex++;

                _packageTimeline.Insert(groupStartTime, timeline);
            }
        }
    }
}
