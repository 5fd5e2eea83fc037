using System.Collections.Generic;
using m3core.v3.game.api;

namespace m3core.v3.cmp {
/// <summary>
/// How one piece moved during a fill: the cells it passed, first to last (one cell for a piece
/// that appeared on a spawn cell), and whether it was created there.
/// </summary>
public class TrafficInstruction {
    public TrafficInstruction() {
        path = new List<PVector2>();
    }

    public GElement element { get; set; }

    public bool create { get; set; }

    public List<PVector2> path { get; set; }
}
}
