/*
 * One enabled tile link for the game: its direction and type.
 */
using m3core.v3.type;

namespace m3core.v3.game.api {
public class GTileLink {
    public Direction direction { get; set; }

    public TypeLink type { get; set; }
}
}
