using m3core.v3.cmp;

namespace m3core.v3.api {
/// <summary>
/// One cell's content: the element on it (null when empty) and the floor under it.
/// </summary>
public interface IBox {
    PVector2 position { get; set; }
    IElement element { get; set; }
    Substrate substrate { get; set; }

    void resetElementMarks();
}
}
