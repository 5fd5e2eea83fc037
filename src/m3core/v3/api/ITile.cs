/*
 * Contract for a board cell: its type, its position, and a links array indexed by (int)Direction,
 * where TileConfig.setLinks treats index (d + 2) % 4 as the opposite side. CoreConfigurator sets
 * type and links through setConfigType and setConfig, then marks spawn tiles using findMainLink
 * and findPortalLink.
 */
using System.Collections.Generic;
using m3core.v3.cmp;
using m3core.v3.type;

namespace m3core.v3.api {
/// <summary>
/// Board cell with its links to neighbour cells; the contract of impl.Tile.
/// </summary>
public interface ITile {
    int id { get; set; }
    int idx { get; set; }
    bool isInside { get; set; }
    TypeTile typeTile { get; set; }
    PVector2 position { get; set; }
    List<Direction> enabledLinks { get; set; }
    ITileLink<ITile>[] links { get; set; }

    void setLink(ITile tile, int idx);
    void setLink(ITile tile, Direction direction);
    ITileLink<ITile> getLink(int idx);
    ITileLink<ITile> getLink(Direction direction);
    void setConfigType(TileConfig config);
    void setConfig(IField field, TileConfig config);
    ITileLink<ITile> findMainLink();
    ITileLink<ITile> findLinkByTile(ITile tile);
    ITileLink<ITile> findEnableLinkByTile(ITile tile);
    List<ITileLink<ITile>> findPortalLinks();
    ITileLink<ITile> findPortalLink();
    ITileLink<ITile> findPortalSideLink();
}
}
