using m3core.v3.api;
using m3core.v3.impl;
using m3core.v3.type;

namespace m3core.v3.cmp {
/// <summary>
/// Level data of one tile: its type, which links carry pieces (first enabled link is the main
/// one, the way pieces fall) and, for a portal, the tile the main link leads to instead.
/// </summary>
public class TileConfig {
    public PVector2 position { get; set; }

    public TypeTile typeTile { get; set; }

    public LinkConfig links { get; set; }

    public PVector2 portal { get; set; }

    public void setType(Tile tile) {
        tile.typeTile = typeTile;
    }

    /// <summary>
    /// Links the tile to each neighbour inside the field, applies the link config, then turns the
    /// main direction into a portal when one is set: the entry gets PORTAL_IN, the exit PORTAL_OUT.
    /// </summary>
    public void setLinks(IField field, Tile tile) {
        for (int d = 0; d < tile.links.Length; d++) {
            tile.setLink(field.getTile(field.getPositionByDirectionRect((Direction)d, tile.position)), d);
        }
        if (links != null) {
            links.applyLinkConfig(tile);
        }
        if (portal == null || links == null || links.enableLinks == null) {
            return;
        }
        Direction dir = links.enableLinks[0];
        ITile exit = field.getTile(portal);
        ITileLink<ITile> link = new TileLink<ITile>(exit, dir);
        link.type = TypeLink.PORTAL_IN;
        link.linkPortal = exit;
        link.enable = true;
        tile.links[(int)dir] = link;

        ITileLink<ITile> back = new TileLink<ITile>(tile, dir);
        back.type = TypeLink.PORTAL_OUT;
        back.linkPortal = tile;
        exit.links[((int)dir + 2) % 4] = back;
    }
}
}
