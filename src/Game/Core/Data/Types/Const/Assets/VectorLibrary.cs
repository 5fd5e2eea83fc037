/*
 * Six vector keys, one bomb offset for each color. The stored strings leave out the word offset,
 * as in bomb_blue.
 */
namespace Modules.Game.Core.Data.Types.Const.Assets
{
    public class VectorLibrary
    {
        public static readonly string BombOffsetBlue = "bomb_blue";
        public static readonly string BombOffsetGreen = "bomb_green";
        public static readonly string BombOffsetOragne = "bomb_orange";
        public static readonly string BombOffsetPink = "bomb_pink";
        public static readonly string BombOffsetRed = "bomb_red";
        public static readonly string BombOffsetYellow = "bomb_yellow";
    }
}
