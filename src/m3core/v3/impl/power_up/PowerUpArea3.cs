/*
 * Registers with the manager on construction and accepts any input. isInputable and valid always
 * agree, and selected previews no positions. input opens a new remove iteration and asks the core
 * to build a power-up package centred on the field's middle. Which areas are cleared is left to
 * the core.
 */
using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.game;
using m3core.v3.type;

namespace m3core.v3.impl.power_up
{
    /// <summary>
    /// Power-up that clears three 3x3 areas the core picks (blockers, boosters and goal pieces
    /// first); it needs no position.
    /// </summary>
    public class PowerUpArea3 : IPowerUp
    {
        public PowerUpManager manager { get; set; }
        public TypeInput typeInput { get; set; }
        public TypePower typePower { get; set; }
        /// <summary>
        /// Read through the manager on each use, so the manager must hold a core before input is
        /// called.
        /// </summary>
        private CoreLogic core { get { return manager.core; } }

        public PowerUpArea3(PowerUpManager manager)
        {
            this.manager = manager;
            this.manager.addPowerUp(this);
            // No tap is needed; the power-up fires without a chosen cell.
            this.typeInput = TypeInput.NONE;
            this.typePower = TypePower.POWER_UP_AREA_3;
        }

        public bool isInputable(PVector2 position)
        {
            return true;
        }

        public TypeInputResult valid(params PVector2[] position)
        {
            return TypeInputResult.CORRECT;
        }

        public IPowerUpAffect selected(params PVector2[] position)
        {
            PowerUpAffect affect = new PowerUpAffect();
            affect.power = typePower;
            // The areas are only picked when the package runs, so the preview marks nothing.
            affect.positions = new List<PVector2>();
            return affect;
        }

        /// <summary>
        /// The package is centred on the middle of the field.
        /// </summary>
        public TypeInputResult input(params PVector2[] position)
        {
            core.beginNewRemoveIteration();
            BoosterFeatures options = new BoosterFeatures();
            options.packageState = PackageState.ACTIVE;
            // Integer halves: a 9x8 field gives (4,4), and on an even side this is the lower of
            // the two middle indices.
            options.centerAction = new PVector2(core.field.size.i / 2, core.field.size.j / 2);
            options.power = typePower;
            options.typeAction = TypeActionPackage.POWER_UP;
            core.buildPowerUpActionPackage(typePower, options);
            return TypeInputResult.CORRECT;
        }
    }
}
