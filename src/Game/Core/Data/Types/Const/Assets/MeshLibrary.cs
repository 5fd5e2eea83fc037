namespace Modules.Game.Core.Data.Types.Const.Assets
{
    /// <summary>
    /// Six mesh keys for tile cells. All six hold the same string, tile_cell, so they name the same
    /// entry.
    /// </summary>
    public class MeshLibrary
    {
        public static readonly string TileCell1 = "tile_cell";
        public static readonly string TileCell2 = "tile_cell";
        public static readonly string TileCell3 = "tile_cell";
        public static readonly string TileCell4 = "tile_cell";
        public static readonly string TileCell5 = "tile_cell";
        public static readonly string TileCell6 = "tile_cell";
    }
}
