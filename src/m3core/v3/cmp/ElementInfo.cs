/*
 * Value-type summary of an element's color, id, type and substrNum, with a one-line text form.
 */
using m3core.v3.type;

namespace m3core.v3.cmp {
public struct ElementInfo {
    public int color { get; set; }

    public int id { get; set; }

    public TypeElement type { get; set; }

    public int substrNum { get; set; }

    public override string ToString() {
        return "[ color = " + color + " , id = " + id + " substr = " + substrNum + " type = " + type + " ]";
    }
}
}
