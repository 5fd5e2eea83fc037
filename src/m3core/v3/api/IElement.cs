using System.Collections.Generic;
using m3core.v3.cmp;
using m3core.v3.type;

namespace m3core.v3.api {
/// <summary>
/// A piece on the board: colour, power and a stack of property layers, the top one being
/// property. The flags are per-pass marks reset by IBox.resetElementMarks.
/// </summary>
public interface IElement {
    int id { get; set; }
    int color { get; set; }
    TypePower power { get; set; }
    int number { get; set; }
    int multiplier { get; set; }
    bool active { get; set; }
    bool busy { get; set; }
    bool create { get; set; }
    bool remove { get; set; }
    bool removeImpact { get; set; }
    IBox parent { get; set; }
    EProperty property { get; }
    LinkedList<EProperty> properties { get; set; }

    void addCloneProperty(EProperty property);
}
}
