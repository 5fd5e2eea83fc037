/*
 * Applies three lists of directions to a tile's links: enabled links with a main or side role,
 * links marked for movement, and links marked for effects. A null list skips its step and leaves
 * that part of the tile as it was.
 */
using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.type;

namespace m3core.v3.cmp {
public class LinkConfig {
    public LinkConfig() {
    }

    public Direction[] enableLinks { get; set; }

    public Direction[] moveLinks { get; set; }

    public Direction[] affectLinks { get; set; }

    public void applyLinkConfig(ITile tile) {
        applyEnableLinks(tile);
        applyMoveLinks(tile);
        applyAffectLinks(tile);
    }

    /// <summary>
    /// enabledLinks receives every listed direction, including DIR_NON and skipped ones. A link is
    /// enabled only when its index exists, the link is non-null and its tile is not HIDE. The first
    /// array entry becomes MAIN and the rest SIDE, so if the first entry is skipped, no link is
    /// MAIN.
    /// </summary>
    private void applyEnableLinks(ITile tile) {
        if (enableLinks == null) return;
        tile.enabledLinks = new List<Direction>();
        for (var i = 0; i < enableLinks.Length; i++) {
            tile.enabledLinks.Add(enableLinks[i]);
            if (enableLinks[i] == Direction.DIR_NON) continue;
            if (tile.links.Length <= (int) enableLinks[i] || tile.links[(int) enableLinks[i]] == null) continue;
            if (tile.links[(int) enableLinks[i]].tile.typeTile == TypeTile.HIDE) continue;
            tile.links[(int) enableLinks[i]].enable = true;
            if (i == 0) {
                tile.links[(int) enableLinks[i]].type = TypeLink.MAIN;
            } else {
                tile.links[(int) enableLinks[i]].type = TypeLink.SIDE;
            }
        }
    }

    /// <summary>
    /// Only sets move to true; it never clears a flag already set.
    /// </summary>
    private void applyMoveLinks(ITile tile) {
        if (moveLinks == null) return;
        foreach (var dir in moveLinks) {
            if (tile.links.Length <= (int) dir || tile.links[(int) dir] == null) continue;
            tile.links[(int) dir].move = true;
        }
    }


    private void applyAffectLinks(ITile tile) {
        if (affectLinks == null) return;
        foreach (var dir in affectLinks) {
            if (tile.links.Length <= (int) dir || tile.links[(int) dir] == null) continue;
            tile.links[(int) dir].affect = true;
        }
    }
}
}
