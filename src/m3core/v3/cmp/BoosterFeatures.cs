using m3core.v3.type;

namespace m3core.v3.cmp {
/// <summary>
/// What a booster action needs: its power, centre, the cells of the pieces that fire it, and the
/// state and iteration its package gets.
/// </summary>
public class BoosterFeatures {
    public TypePower power { get; set; }

    public TypeActionPackage typeAction { get; set; }

    public PackageState packageState { get; set; }

    public int numberIteration { get; set; }

    public PVector2 centerAction { get; set; }

    public PVector2[] performers { get; set; }

    /// <summary>
    /// False when there are no performers, as for a power-up aimed at a cell.
    /// </summary>
    public bool isPerformers(PVector2 position) {
        if (performers == null) {
            return false;
        }
        foreach (var p in performers) {
            if (p.Equals(position)) {
                return true;
            }
        }
        return false;
    }
}
}
