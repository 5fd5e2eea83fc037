/*
 * Builds the game's view of a core tile: its id, a copy of its position, whether it is hidden, and
 * its links.
 */
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.type;

namespace m3core.v3.game.api {
/// <summary>
/// Snapshot of a tile: hidden tiles are empty; links lists the enabled links by direction.
/// </summary>
public class GTile {
    public int id { get; set; }

    public PVector2 position { get; set; }

    public bool isEmpty { get; set; }

    public GTileLink[] links { get; set; }

    public static GTile convertToGObject(ITile tile) {
        var result = new GTile();
        result.id = tile.id;
        result.position = tile.position.Clone();
        result.isEmpty = tile.typeTile == TypeTile.HIDE;
        // The array has the same length and index order as the tile's links, so links[d] is
        // direction d, and a null or disabled link leaves a null slot.
        result.links = new GTileLink[tile.links.Length];
        for (int d = 0; d < tile.links.Length; d++) {
            ITileLink<ITile> link = tile.links[d];
            if (link != null && link.enable) {
                result.links[d] = new GTileLink();
                result.links[d].direction = (Direction)d;
                result.links[d].type = link.type;
            }
        }
        return result;
    }
}
}
