/*
 * Registers with the manager on construction. A tap is accepted on a visible cell holding a piece.
 * findPower turns one or two positions into a horizontal or vertical line power. selected runs
 * that power's booster selection from the deletion service for a preview. input opens a new remove
 * iteration and builds the package through the same service. Both reset the core's marks
 * afterwards.
 */
using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.game;
using m3core.v3.type;

namespace m3core.v3.impl.power_up
{
    /// <summary>
    /// Power-up that clears a line through a chosen piece: the row, or the column when a second
    /// position in the same column gives the direction.
    /// </summary>
    public class PowerUpLine : IPowerUp
    {
        public PowerUpManager manager { get; set; }
        public TypeInput typeInput { get; set; }
        public TypePower typePower { get; set; }
        private CoreLogic core { get { return manager.core; } }

        public PowerUpLine(PowerUpManager manager)
        {
            this.manager = manager;
            this.manager.addPowerUp(this);
            this.typeInput = TypeInput.TAP;
            this.typePower = TypePower.POWER_UP_LINE;
        }

        public bool isInputable(PVector2 position)
        {
            IBox box = core.field.getBox(position);
            // Needs both a piece and a tile that is not hidden; an empty floor cannot be tapped.
            return box != null && box.element != null && core.field.getTile(box).typeTile != TypeTile.HIDE;
        }

        public TypeInputResult valid(params PVector2[] position)
        {
            // Only the first position is checked for input; a second one only gives the direction.
            if (position.Length < 1 || position.Length > 2 || !isInputable(position[0]))
            {
                return TypeInputResult.INCORRECT;
            }
            return TypeInputResult.CORRECT;
        }

        public IPowerUpAffect selected(params PVector2[] position)
        {
            if (valid(position) == TypeInputResult.INCORRECT)
            {
                return null;
            }
            PowerUpAffect affect = new PowerUpAffect();
            affect.power = findPower(position);
            // Selection starts at the tapped cell alone; position[1] only feeds findPower.
            affect.positions = core.sDeletionMatches.getBoosterByType(affect.power).selected(core.target, core.field, position[0]);
            core.resetMarks();
            return affect;
        }

        public TypeInputResult input(params PVector2[] position)
        {
            if (valid(position) == TypeInputResult.INCORRECT)
            {
                // Bad input yields ERROR here, while valid and selected report INCORRECT and null.
                return TypeInputResult.ERROR;
            }
            core.beginNewRemoveIteration();
            core.sDeletionMatches.buildPowerUpPackage(findPower(position), position[0]);
            core.resetMarks();
            return TypeInputResult.CORRECT;
        }

        private TypePower findPower(PVector2[] position)
        {
            // (3,2) with (5,2) shares column 2 in different rows and gives vertical. (3,2) with
            // (3,4), two equal positions, or a single position all give horizontal.
            if (position.Length == 2 && position[0].j == position[1].j && position[0].i != position[1].i)
            {
                return TypePower.POWER_UP_LINE_VER;
            }
            return TypePower.POWER_UP_LINE_HOR;
        }
    }
}
