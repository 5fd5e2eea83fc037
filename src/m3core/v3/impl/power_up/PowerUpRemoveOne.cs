/*
 * Registers with the manager on construction. A tap is accepted only on a visible piece whose top
 * property is removable, and exactly one position is allowed. The preview is that single cell.
 * input opens a new remove iteration, builds the power-up package at the cell through the deletion
 * service, then resets the core's marks.
 */
using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.game;
using m3core.v3.type;

namespace m3core.v3.impl.power_up
{
    /// <summary>
    /// Power-up that hits one chosen piece that can be removed.
    /// </summary>
    public class PowerUpRemoveOne : IPowerUp
    {
        public PowerUpManager manager { get; set; }
        public TypeInput typeInput { get; set; }
        public TypePower typePower { get; set; }
        private CoreLogic core { get { return manager.core; } }

        public PowerUpRemoveOne(PowerUpManager manager)
        {
            this.manager = manager;
            this.manager.addPowerUp(this);
            this.typeInput = TypeInput.TAP;
            this.typePower = TypePower.POWER_UP_REMOVE_ONE;
        }

        public bool isInputable(PVector2 position)
        {
            IBox box = core.field.getBox(position);
            // property is the piece's top property; its remove flag decides whether the piece can
            // be picked at all.
            return box != null && box.element != null && box.element.property.remove && core.field.getTile(box).typeTile != TypeTile.HIDE;
        }

        public TypeInputResult valid(params PVector2[] position)
        {
            // Two or more positions are rejected, even if the first is valid.
            return position.Length == 1 && isInputable(position[0]) ? TypeInputResult.CORRECT : TypeInputResult.INCORRECT;
        }

        public IPowerUpAffect selected(params PVector2[] position)
        {
            if (valid(position) == TypeInputResult.INCORRECT)
            {
                return null;
            }
            PowerUpAffect affect = new PowerUpAffect();
            affect.power = typePower;
            // The preview lists the tapped position itself, with no spread to other cells.
            affect.positions = new List<PVector2>(position);
            return affect;
        }

        public TypeInputResult input(params PVector2[] position)
        {
            if (valid(position) == TypeInputResult.INCORRECT)
            {
                // Bad input yields ERROR, not INCORRECT.
                return TypeInputResult.ERROR;
            }
            // The order matches the line power-up: open the iteration, build the package, then
            // reset marks.
            core.beginNewRemoveIteration();
            core.sDeletionMatches.buildPowerUpPackage(typePower, position[0]);
            core.resetMarks();
            return TypeInputResult.CORRECT;
        }
    }
}
