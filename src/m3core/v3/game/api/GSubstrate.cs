/*
 * Copies a box's floor layers and cell position into a plain game-side object.
 */
using m3core.v3.api;
using m3core.v3.cmp;

namespace m3core.v3.game.api {
/// <summary>
/// Snapshot of a cell's floor.
/// </summary>
public class GSubstrate {
    public int numberLayer { get; set; }

    public PVector2 position { get; set; }

    /// <summary>
    /// Needs a box with a substrate, which is read without a null check.
    /// </summary>
    public static GSubstrate convertToGObject(IBox box) {
        var result = new GSubstrate();
        result.numberLayer = box.substrate.numberLayer;
        result.position = box.position.Clone();
        return result;
    }
}
}
