/*
 * Integer ids for view properties. Tile views use 1 to 6 and element views use 11 to 16, so the
 * two groups never share an id.
 */
namespace Modules.Game.Core.Data.Types.Const.Actor.View
{
    public class ViewProperties
    {
        /// <summary>
        /// This is a count, not a property id, so it must not be compared against the ids below
        /// even though 5 also appears as TileViewHighlight.
        /// </summary>
        public static readonly int ViewInitialPropsCount = 5;

        //
        // ===== Tile
        //
        public static readonly int TileViewCell = 1;
        public static readonly int TileViewBase = 2;
        public static readonly int TileViewBottomArrow = 3;
        public static readonly int TileViewPortal = 4;
        public static readonly int TileViewHighlight = 5;
        public static readonly int TileViewMasker = 6;

        //
        // ===== Element
        //
        public static readonly int ElementViewGem = 11;
        public static readonly int ElementViewBottomRow = 12;
        public static readonly int ElementViewHindranceBlocker = 13;
        public static readonly int ElementViewHindranceFreeze = 14;
        public static readonly int ElementViewHindranceLock = 15;
        public static readonly int ElementViewBomb = 16;
    }
}
