/*
 * String keys for sprite assets: tile bases, hindrances, plain and booster gems, and a highlight.
 */
namespace Modules.Game.Core.Data.Types.Const.Assets
{
    public class SpriteLibrary
    {
        // Base
        public static readonly string TileCell = "tile_cell";
        public static readonly string TileBase1 = "tile_base_1";
        public static readonly string TileBase2 = "tile_base_2";
        public static readonly string TileBase3 = "tile_base_3";
        public static readonly string TileBottomArrow = "tile_bottom_arrow";

        // Hinderence
        public static readonly string HindranceStone = "hindrance_stone";
        public static readonly string HindranceStopper = "hindrance_stopper";
        public static readonly string HindranceLock = "hindrance_lock";
        public static readonly string HindranceFreeze1 = "hindrance_freeze_1";
        public static readonly string HindranceFreeze2 = "hindrance_freeze_2";
        public static readonly string HindranceFreeze3 = "hindrance_freeze_3";
        public static readonly string HindrancePlague = "hindrance_plague";

        // Gems
        public static readonly string GemBlue = "gem_blue";
        public static readonly string GemGreen = "gem_green";
        public static readonly string GemOrange = "gem_orange";
        public static readonly string GemPink = "gem_pink";
        public static readonly string GemPurple = "gem_purple";
        public static readonly string GemYellow = "gem_yellow";
        public static readonly string GemHBoosterBlue = "gem_hbooster_blue";
        public static readonly string GemHBoosterGreen = "gem_hbooster_green";
        public static readonly string GemHBoosterOrange = "gem_hbooster_orange";
        public static readonly string GemHBoosterPink = "gem_hbooster_pink";
        public static readonly string GemHBoosterPurple = "gem_hbooster_purple";
        public static readonly string GemHBoosterYellow = "gem_hbooster_yellow";
        public static readonly string GemVBoosterBlue = "gem_vbooster_blue";
        public static readonly string GemVBoosterGreen = "gem_vbooster_green";
        public static readonly string GemVBoosterOrange = "gem_vbooster_orange";
        public static readonly string GemVBoosterPink = "gem_vbooster_pink";
        public static readonly string GemVBoosterPurple = "gem_vbooster_purple";
        public static readonly string GemVBoosterYellow = "gem_vbooster_yellow";
        public static readonly string GemBBoosterBlue = "gem_bbooster_blue";
        public static readonly string GemBBoosterGreen = "gem_bbooster_green";
        public static readonly string GemBBoosterOrange = "gem_bbooster_orange";
        public static readonly string GemBBoosterPink = "gem_bbooster_pink";
        public static readonly string GemBBoosterPurple = "gem_bbooster_purple";
        public static readonly string GemBBoosterYellow = "gem_bbooster_yellow";
        /// <summary>
        /// The S booster and grab sprites have no color variants.
        /// </summary>
        public static readonly string GemSBooster = "gem_sbooster";
        public static readonly string GemGrab = "gem_grab";

        // Highlight
        public static readonly string HighlightBasicFull = "highlight_basic_full";
    }
}
