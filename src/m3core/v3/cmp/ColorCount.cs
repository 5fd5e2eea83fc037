/*
 * Value pair of a color and a count.
 */
namespace m3core.v3.cmp {
public struct ColorCount {
    public int color { get; set; }

    public int count { get; set; }
}
}
