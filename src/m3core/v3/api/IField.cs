using m3core.v3.cmp;
using m3core.v3.type;

namespace m3core.v3.api {
/// <summary>
/// Grid of boxes and tiles; size.i is the number of rows, size.j of columns.
/// </summary>
public interface IField {
    PVector2 size { get; }
    IBox[,] boxes { get; }

    IBox getBox(PVector2 position);
    IBox getBox(ITile tile);
    ITile getTile(IBox box);
    ITile getTile(PVector2 position);
    PVector2 getPositionByDirectionRect(Direction direction, PVector2 position);
}
}
