/*
 * Describes one behavior layer of an element as a set of flags plus a type, id, layer count and
 * args array. The copy constructor and setArgs copy every value except args. reducingLayer counts
 * layers down toward zero.
 */
using m3core.v3.api;
using m3core.v3.type;

namespace m3core.v3.cmp {
public class EProperty {
    public EProperty() {
    }

    public EProperty(EProperty property) {
        setArgs(property);
    }

    public TypeElement typeElement { get; set; }

    public bool grab { get; set; }

    public bool swap { get; set; }

    public bool match { get; set; }

    public bool remove { get; set; }

    public bool falling { get; set; }

    public bool shuffling { get; set; }

    public bool impactMatch { get; set; }

    public bool impactBooster { get; set; }

    public bool impactFloor { get; set; }

    public bool stopsBooster { get; set; }

    public bool usingPower { get; set; }

    public bool additionProperty { get; set; }

    public int id { get; set; }

    public int numberLayer { get; set; }

    public int[] args { get; set; }

    /// <summary>
    /// Overwrites this instance from property but leaves args as it is, so a copy made through the
    /// copy constructor starts with null args.
    /// </summary>
    public void setArgs(EProperty property) {
        typeElement = property.typeElement;
        id = property.id;

        grab = property.grab;
        swap = property.swap;
        match = property.match;
        remove = property.remove;
        falling = property.falling;
        shuffling = property.shuffling;
        impactMatch = property.impactMatch;

        impactBooster = property.impactBooster;
        impactFloor = property.impactFloor;
        stopsBooster = property.stopsBooster;
        usingPower = property.usingPower;
        additionProperty = property.additionProperty;

        numberLayer = property.numberLayer;
    }

    /// <summary>
    /// Decrements numberLayer but never below zero: 2 becomes 1, then 0, and further calls leave it
    /// at 0.
    /// </summary>
    public void reducingLayer(IElement element = null) {
        if (numberLayer > 0)
            numberLayer--;
    }

    /// <summary>
    /// Builds multi-line text with one name = value line per flag, plus id and numberLayer;
    /// typeElement, additionProperty and args are not included.
    /// </summary>
    public override string ToString() {
        var s = "EProperty \n";
        s += "id = " + id + "\n";
        s += "grab = " + grab + "\n";
        s += "swap = " + swap + "\n";
        s += "match = " + match + "\n";
        s += "remove = " + remove + "\n";
        s += "falling = " + falling + "\n";
        s += "shuffling = " + shuffling + "\n";
        s += "impactMatch = " + impactMatch + "\n";
        s += "impactBooster = " + impactBooster + "\n";
        s += "impactFloor = " + impactFloor + "\n";
        s += "stopsBooster = " + stopsBooster + "\n";
        s += "usingPower = " + usingPower + "\n";
        s += "numberLayer = " + numberLayer + "\n";

        return s;
    }
}
}
