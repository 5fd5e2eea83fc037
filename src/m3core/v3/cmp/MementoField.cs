namespace m3core.v3.cmp {
/// <summary>
/// Saved field state of a forecast step; nothing in the core fills it yet.
/// </summary>
public class MementoField {
}
}
