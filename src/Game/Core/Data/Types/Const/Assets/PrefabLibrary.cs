/*
 * String keys for prefab assets: base views and containers, backdrop pieces, destruction,
 * appearance and activation effects, powerups, VFX and a portal funnel. Some key strings do not
 * echo their member names, so look keys up through the members.
 */
namespace Modules.Game.Core.Data.Types.Const.Assets
{
    public class PrefabLibrary
    {
        /// <summary>
        /// Basic building blocks: a container, a sprite, tile and element views, and a tile masker.
        /// </summary>
        public static readonly string Container = "container";
        public static readonly string Sprite = "sprite";
        public static readonly string TileView = "tile_view";
        public static readonly string ElementView = "element_view";
        public static readonly string TileMasker = "tile_masker";

        // ALL
        public static readonly string BackdropFace = "backdrop_face";
        public static readonly string BackdropCells = "backdrop_cells";

        // Face
        public static readonly string BackdropFaceBorderBLR = "backdrop_face_border_b_l_r";
        public static readonly string BackdropFaceBorderBRL = "backdrop_face_border_b_r_l";
        public static readonly string BackdropFaceBorderLBT = "backdrop_face_border_l_b_t";
        public static readonly string BackdropFaceBorderLTB = "backdrop_face_border_l_t_b";
        public static readonly string BackdropFaceBorderRBT = "backdrop_face_border_r_b_t";
        public static readonly string BackdropFaceBorderRTB = "backdrop_face_border_r_t_b";
        public static readonly string BackdropFaceBorderTLR = "backdrop_face_border_t_l_r";
        public static readonly string BackdropFaceBorderTRL = "backdrop_face_border_t_r_l";
        /// <summary>
        /// Corner-empty, corner-fill and inner pieces each cover the four corners bl, br, tl and
        /// tr, making twelve keys.
        /// </summary>
        public static readonly string BackdropFaceCornerEmptyBL = "backdrop_face_corner_empty_b_l";
        public static readonly string BackdropFaceCornerEmptyBR = "backdrop_face_corner_empty_b_r";
        public static readonly string BackdropFaceCornerEmptyTL = "backdrop_face_corner_empty_t_l";
        public static readonly string BackdropFaceCornerEmptyTR = "backdrop_face_corner_empty_t_r";
        public static readonly string BackdropFaceCornerFillBL = "backdrop_face_corner_fill_b_l";
        public static readonly string BackdropFaceCornerFillBR = "backdrop_face_corner_fill_b_r";
        public static readonly string BackdropFaceCornerFillTL = "backdrop_face_corner_fill_t_l";
        public static readonly string BackdropFaceCornerFillTR = "backdrop_face_corner_fill_t_r";
        public static readonly string BackdropFaceInnerBL = "backdrop_face_inner_b_l";
        public static readonly string BackdropFaceInnerBR = "backdrop_face_inner_b_r";
        public static readonly string BackdropFaceInnerTL = "backdrop_face_inner_t_l";
        public static readonly string BackdropFaceInnerTR = "backdrop_face_inner_t_r";

        // Cells
        public static readonly string BackdropCenter = "backdrop_center";
        public static readonly string BackdropCell = "backdrop_cell";

        // Destruction
        public static readonly string GemDestructionBlue = "gem_destruction_blue";
        public static readonly string GemDestructionGreen = "gem_destruction_green";
        public static readonly string GemDestructionOrange = "gem_destruction_orange";
        public static readonly string GemDestructionPink = "gem_destruction_pink";
        public static readonly string GemDestructionRed = "gem_destruction_red";
        public static readonly string GemDestructionYellow = "gem_destruction_yellow";
        public static readonly string GemDestructionSuper = "gem_destruction_super";
        public static readonly string GemBottomDestruction = "gem_bottom_destruction";
        public static readonly string ScoresText = "scores_text";
        /// <summary>
        /// Base and freeze destruction come in three numbered variants, alongside TileBase1–3 and
        /// HindranceFreeze1–3 in SpriteLibrary.
        /// </summary>
        public static readonly string BaseDestruction1 = "base_destruction_1";
        public static readonly string BaseDestruction2 = "base_destruction_2";
        public static readonly string BaseDestruction3 = "base_destruction_3";
        public static readonly string StoneDestruction = "stone_destruction";
        public static readonly string LockDestruction = "lock_destruction";
        public static readonly string StopperDestruction = "stopper_destruction";
        public static readonly string FreezeDestruction1 = "freeze_destruction_1";
        public static readonly string FreezeDestruction2 = "freeze_destruction_2";
        public static readonly string FreezeDestruction3 = "freeze_destruction_3";
        /// <summary>
        /// Plague has both an appearance key and a destruction key, as EffectConfigs has timings
        /// for both.
        /// </summary>
        public static readonly string PlagueAppearance = "plague_appearance";
        public static readonly string PlagueDestruction = "plague_destruction";
        
        // Appearance
        public static readonly string HVBoosterAppearance = "hv_booster_appearance";
        public static readonly string BBoosterAppearance = "b_booster_appearance";
        public static readonly string SBoosterAppearance = "s_booster_appearance";
        
        // Activation
        public static readonly string HVBoosterActivation = "hv_booster_activation";
        public static readonly string BBoosterActivation = "b_booster_activation";
        public static readonly string SBoosterActivation = "s_booster_activation";
        public static readonly string SSComboActivation = "ss_combo_activation";
        
        // Powerups
        public static readonly string Remove3Group3x3Powerup = "powerup_3x3";
        public static readonly string RemoveOnePowerup = "remove_one_powerup";
        public static readonly string RemoveLinePowerup = "remove_line_powerup";
        public static readonly string ShufflePowerup = "shuffle_powerup";
        public static readonly string SwapTwoPowerup = "swap_powerup";

        // VFX
        public static readonly string VFXBBooster = "vfx_b_booster";

        // Others
        public static readonly string PortalFunnel = "portal_funnel";
    }
}
