using m3core.v3.type;

namespace m3core.v3.cmp {
/// <summary>
/// What an element goal collects: a type and, for jewels, a view colour (1 to 6; 0 for any).
/// </summary>
public class TrComponent {
    public int color { get; set; }

    public TypeElement typeElement { get; set; }
}
}
