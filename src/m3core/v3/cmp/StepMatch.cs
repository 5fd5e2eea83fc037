using m3core.v3.api;
using m3core.v3.type;

namespace m3core.v3.cmp {
/// <summary>
/// A possible move: the piece to move and the direction of the neighbour to swap it with.
/// </summary>
public class StepMatch {
    public IElement actionElements { get; set; }

    public Direction actionDirection { get; set; }
}
}
