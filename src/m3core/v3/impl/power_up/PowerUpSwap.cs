/*
 * A power-up that swaps two chosen cells. isInputable lets only a cell holding a jewel be picked.
 * valid needs exactly two positions whose boxes hold elements and whose tiles exist and are not
 * hidden. selected returns those positions as the affected area, or null when they are invalid.
 * input starts a new remove iteration and registers both points as match points. It then hands a
 * booster-features description to the core logic, which builds the power-up action package.
 */
using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.game;
using m3core.v3.impl.tile;
using m3core.v3.service;
using m3core.v3.type;
namespace m3core.v3.impl.power_up
{
    public class PowerUpSwap : IPowerUp
    {
        /// <summary>
        /// Number of positions a swap takes; valid rejects any other count.
        /// </summary>
        private const int DEFAULT_SIZE = 2;
        public PowerUpManager manager { get; set; }
        public TypeInput typeInput { get; set; }
        public TypePower typePower { get; set; }
        private CoreLogic core { get { return manager.core; } }
        private IField field { get { return manager.core.field; } }
        public PowerUpSwap(PowerUpManager manager)
        {
            this.manager = manager;
            this.manager.addPowerUp(this);
            this.typeInput = TypeInput.SWAP;
            this.typePower = TypePower.POWER_UP_SWAP;
        }

        public bool isInputable(PVector2 position)
        {
            // A null position, a missing box or a box without an element all make the cell
            // unpickable.
            if (position == null) { return false; }
            IBox box = this.field.getBox(position);
            if (box == null || box.element == null) { return false; }
            EProperty property = box.element.property;

      

            // Only jewels may be picked; every other element type returns false.
            if (property.typeElement != TypeElement.JEWEL)
                return false;

            return true;
        }

        public TypeInputResult input(params PVector2[] position)
        {
            // The iteration starts before validation, so even a rejected input has already begun a
            // new remove iteration.
            this.core.beginNewRemoveIteration();
            if(valid(position) == TypeInputResult.INCORRECT)
            {
                // A failed check is reported as ERROR here, although valid itself returns
                // INCORRECT.
                return TypeInputResult.ERROR;
            }
            // Both points are registered as match points with the core logic before the action
            // package is built.
            this.core.addPointMatch(position[0]);
            this.core.addPointMatch(position[1]);

            BoosterFeatures options = new BoosterFeatures();
            options.packageState = PackageState.ACTIVE;
            // The first position is the action's center, and all given positions are passed as
            // performers.
            options.centerAction = position[0];
            options.power = TypePower.POWER_UP_SWAP;
            options.typeAction = TypeActionPackage.POWER_UP;
            options.performers = position;

            core.buildPowerUpActionPackage(this.typePower, options);
            return TypeInputResult.CORRECT;
        }

        public IPowerUpAffect selected(params PVector2[] position)
        {
            // Invalid input yields null rather than an empty affect, so callers must check for
            // null.
            if(valid(position) == TypeInputResult.INCORRECT)
            {
                return null;
            }
            PowerUpAffect affect = new PowerUpAffect();
            affect.power = this.typePower;
            affect.positions = new List<PVector2>(position);
            return affect;
        }

        public TypeInputResult valid(params PVector2[] position)
        {
            // One or three positions fail here before any indexing, so position[0] and position[1]
            // below are only read when exactly two were given.
            if (position.Length != DEFAULT_SIZE) return TypeInputResult.INCORRECT;
            if (isEmptyPosition(position[0]) == true || isEmptyPosition(position[1]) == true)
                return TypeInputResult.INCORRECT;
            // A hidden tile counts as empty even when its box holds an element.
            if (isEmptyTile(position[0]) == true || isEmptyTile(position[1]) == true)
                return TypeInputResult.INCORRECT;
            return TypeInputResult.CORRECT;
        }

        private bool isEmptyPosition(PVector2 position)
        {
            IBox box = this.core.field.getBox(position);
            if(box == null) return true;
            if(box.element == null) return true;
            return false;
        }

        private bool isEmptyTile(PVector2 position)
        {
            IBox box = this.core.field.getBox(position);
            // In valid this runs only after isEmptyPosition has passed, so the box handed to
            // getTile there is not null.
            ITile tile = this.core.field.getTile(box);
            return (tile == null || tile.typeTile == TypeTile.HIDE);
        }

        private IElement getElementByPosition(PVector2 position)
        {
            IBox box = this.field.getBox(position);
            return (box != null) ? box.element : null;
        }
    }
}
