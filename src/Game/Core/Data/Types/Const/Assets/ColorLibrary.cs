/*
 * String keys for color assets. There are gem destruction colors, score text face colors and score
 * text outline colors, each as a default plus six colors, and a pair of portal keys.
 */
namespace Modules.Game.Core.Data.Types.Const.Assets
{
    public class ColorLibrary
    {
        /// <summary>
        /// Destruction, face and outline each have seven keys: default, blue, green, orange, pink,
        /// red and yellow.
        /// </summary>
        public static readonly string GemDestructionDefault = "gem_destruction_default";
        public static readonly string GemDestructionBlue = "gem_destruction_blue";
        public static readonly string GemDestructionGreen = "gem_destruction_green";
        public static readonly string GemDestructionOrange = "gem_destruction_orange";
        public static readonly string GemDestructionPink = "gem_destruction_pink";
        public static readonly string GemDestructionRed = "gem_destruction_red";
        public static readonly string GemDestructionYellow = "gem_destruction_yellow";
        /// <summary>
        /// Face and outline colors use the same seven-way split, so adding a color means adding a
        /// key to all three groups.
        /// </summary>
        public static readonly string ScoresFaceDefault = "scores_face_default";
        public static readonly string ScoresFaceBlue = "scores_face_blue";
        public static readonly string ScoresFaceGreen = "scores_face_green";
        public static readonly string ScoresFaceOrange = "scores_face_orange";
        public static readonly string ScoresFacePink = "scores_face_pink";
        public static readonly string ScoresFaceRed = "scores_face_red";
        public static readonly string ScoresFaceYellow = "scores_face_yellow";
        public static readonly string ScoresOutlineDefault = "scores_outline_default";
        public static readonly string ScoresOutlineBlue = "scores_outline_blue";
        public static readonly string ScoresOutlineGreen = "scores_outline_green";
        public static readonly string ScoresOutlineOrange = "scores_outline_orange";
        public static readonly string ScoresOutlinePink = "scores_outline_pink";
        public static readonly string ScoresOutlineRed = "scores_outline_red";
        public static readonly string ScoresOutlineYellow = "scores_outline_yellow";
        /// <summary>
        /// Portal ends have one key each, in and out.
        /// </summary>
        public static readonly string PortalIn = "portal_in";
        public static readonly string PortalOut = "portal_out";
    }
}
