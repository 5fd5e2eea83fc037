/*
 * A power-up that reshuffles the whole field and accepts any position and any input without
 * checking it. The constructor registers it with the manager. On input it starts a new remove
 * iteration on the core logic and asks the shuffling service for a shuffled field with per-unit
 * info. The resulting package becomes the only entry in the deletion-match service's cached action
 * list, replacing whatever list was there before.
 */
using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.game;
using m3core.v3.cmp;
using m3core.v3.service;
using m3core.v3.type;

namespace m3core.v3.impl.power_up
{
    public class PowerUpShuffle : IPowerUp
    {
        public PowerUpManager manager{get; set;}
        public TypeInput typeInput{get; set;}
        public TypePower typePower{get; set;}
        private CoreLogic core { get { return manager.core; } }
        private IField field { get { return manager.core.field; } }
        public PowerUpShuffle(PowerUpManager manager)
        {
            this.manager = manager;
            this.manager.addPowerUp(this);
            // The shuffle uses no field positions, so its input kind is NONE rather than a tap or
            // swap.
            this.typeInput = TypeInput.NONE;
            this.typePower = TypePower.POWER_UP_SHUFFLE;
        }

        public bool isInputable(PVector2 position)
        {
            return true;
        }

        public TypeInputResult valid(params PVector2[] position)
        {
            return TypeInputResult.CORRECT;
        }

        public m3core.v3.api.IPowerUpAffect selected(params PVector2[] position)
        {
            PowerUpAffect affect = new PowerUpAffect();
            affect.power = this.typePower;
            // The affected position list stays empty, since the shuffle names no specific cells
            // before it runs.
            affect.positions = new List<PVector2>();
            return affect;
        }

        public TypeInputResult input(params PVector2[] position)
        {
            this.action(this.typePower);
            return TypeInputResult.CORRECT;
        }

        private void action(TypePower power)
        {
            core.beginNewRemoveIteration();
            
            PackagePowerUpShuffle packageShuffle = new PackagePowerUpShuffle();
            packageShuffle.units = core.sShufflingField.shuffleFieldWithInfo(3);

            // A fresh list is assigned here instead of appending to the old one, so any previously
            // cached packages are dropped and the shuffle package is the only one.
            core.sDeletionMatches.cacheActionPackage = new List<m3core.v3.api.IPackage>();
            core.sDeletionMatches.cacheActionPackage.Add(packageShuffle);
        }
    }
}
