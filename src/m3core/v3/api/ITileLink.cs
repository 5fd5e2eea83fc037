using m3core.v3.type;

namespace m3core.v3.api {
/// <summary>
/// Connection to a neighbour; the contract of impl.TileLink.
/// </summary>
public interface ITileLink<T> {
    TypeLink type { get; set; }
    T tile { get; set; }
    T linkPortal { get; set; }
    bool move { get; set; }
    bool affect { get; set; }
    bool enable { get; set; }
    bool visible { get; set; }
    Direction direction { get; set; }

    void resetMarks();
}
}
