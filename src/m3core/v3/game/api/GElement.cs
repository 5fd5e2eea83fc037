using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.service;
using m3core.v3.type;

namespace m3core.v3.game.api {
/// <summary>
/// Snapshot of a core element for the game; color is the view colour.
/// </summary>
public class GElement {
    public int id { get; set; }

    public int color { get; set; }

    public TypePower power { get; set; }

    public TypeElement type { get; set; }

    public PVector2 position { get; set; }

    public GProperty currentProperty { get; set; }

    /// <summary>
    /// Null for no element. type is the bottom layer (what the piece is), currentProperty the top
    /// one (what covers it).
    /// </summary>
    public static GElement convertToGObject(IElement element) {
        if (element == null) {
            return null;
        }
        var result = new GElement();
        result.id = element.id;
        result.color = PaletteConfig.convertColorWithIndent(element.color);
        result.power = element.power;
        if (element.properties.Count > 0) {
            result.type = element.properties.First.Value.typeElement;
        }
        if (element.parent != null) {
            result.position = element.parent.position.Clone();
        }
        result.currentProperty = new GProperty();
        if (element.property != null) {
            result.currentProperty.type = element.property.typeElement;
            result.currentProperty.numberLayer = element.property.numberLayer;
        }
        return result;
    }
}
}
