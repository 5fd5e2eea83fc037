using m3core.v3.game.api;
using m3core.v3.type;

namespace m3core.v3.cmp {
/// <summary>
/// Marks the unit a package is centred on: the firing booster, a combo piece, a created booster
/// or a power-up target.
/// </summary>
public class CursorUnit {
    public TypeCursorUnit type { get; set; }

    public GElement element { get; set; }

    public ActionUnit packageUnit { get; set; }
}
}
