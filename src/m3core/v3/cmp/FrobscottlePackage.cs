using System.Collections.Generic;

namespace m3core.v3.cmp {
/// <summary>
/// Package of the area power-up: its units grouped by the area (idx) they belong to.
/// </summary>
public class FrobscottlePackage : Package {
    public Dictionary<int, List<ActionUnit>> frobscottleParts { get; set; }

    public void createFrobscottleParts() {
        frobscottleParts = new Dictionary<int, List<ActionUnit>>();
        foreach (var unit in packageUnits) {
            List<ActionUnit> part;
            if (!frobscottleParts.TryGetValue(unit.idx, out part)) {
                part = new List<ActionUnit>();
                frobscottleParts.Add(unit.idx, part);
            }
            part.Add(unit);
        }
    }
}
}
