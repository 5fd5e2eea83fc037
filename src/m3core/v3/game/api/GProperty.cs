using m3core.v3.type;

namespace m3core.v3.game.api {
/// <summary>
/// The top layer of an element as the game sees it.
/// </summary>
public class GProperty {
    public TypeElement type { get; set; }

    public int numberLayer { get; set; }
}
}
