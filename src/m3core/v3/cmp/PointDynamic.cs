namespace m3core.v3.cmp {
/// <summary>
/// A point of an expected progress curve: the share of the goal expected at a move.
/// </summary>
public class PointDynamic {
    public int numberStep { get; set; }

    public double percentTarget { get; set; }
}
}
