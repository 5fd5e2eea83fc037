using m3core.v3.type;

namespace m3core.v3.cmp {
/// <summary>
/// How one cell is hit: by which package and power, and whether the hit scores and counts toward
/// the goals (recordScore, on unless turned off).
/// </summary>
public class ActivationFeature {
    public ActivationFeature() {
        recordScore = true;
    }

    public TypeActionPackage packageType { get; set; }

    public TypeMatchShape matchType { get; set; }

    public TypePower powerType { get; set; }

    public int numberIteration { get; set; }

    public Package package { get; set; }

    public bool recordScore { get; set; }
}
}
