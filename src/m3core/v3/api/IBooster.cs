using m3core.v3.cmp;
using m3core.v3.impl.tile;
using m3core.v3.type;

namespace m3core.v3.api {
/// <summary>
/// A booster described by a mask of linked cells, as the global config stores it.
/// </summary>
public interface IBooster {
    TypeBalancePower typeBalance { get; }
    TypePower typePower { get; }
    TypeField typeField { get; }
    bool removeImpact { get; }
    PVector2 size { get; }
    BTile[,] mask { get; }
}
}
