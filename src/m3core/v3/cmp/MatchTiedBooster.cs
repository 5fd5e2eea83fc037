/*
 * Pairs a match mask with the booster power that shape creates; isMatch is true only for a mask
 * equal to typeMatch.
 */
using m3core.v3.type;

namespace m3core.v3.cmp {
/// <summary>
/// The booster a match shape creates.
/// </summary>
public class MatchTiedBooster {
    public MatchTiedBooster(TypeMatchMask typeMatch, TypePower booster) {
        this.typeMatch = typeMatch;
        this.booster = booster;
    }

    public TypeMatchMask typeMatch { get; set; }

    public TypePower booster { get; set; }

    public bool isMatch(TypeMatchMask type) {
        return typeMatch == type;
    }
}
}
