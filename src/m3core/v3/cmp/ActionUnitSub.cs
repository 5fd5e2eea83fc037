using m3core.v3.game.api;
using m3core.v3.type;

namespace m3core.v3.cmp {
/// <summary>
/// A floor change: the floor after the hit and whether a layer went (UPDATE_PROPERTY_LAYER) or
/// the floor is gone (DELETE).
/// </summary>
public class ActionUnitSub {
    public GSubstrate substrate { get; set; }

    public TypeModified typeModified { get; set; }
}
}
