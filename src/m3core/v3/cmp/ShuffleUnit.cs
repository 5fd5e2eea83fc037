using m3core.v3.game.api;

namespace m3core.v3.cmp {
/// <summary>
/// A shuffled piece as it was before the shuffle, and the cell it moved to.
/// </summary>
public class ShuffleUnit {
    public GElement gElementA { get; set; }

    public PVector2 finishPos { get; set; }
}
}
