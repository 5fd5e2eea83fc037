/*
 * Maps a pair of boosters to the power their combination yields.
 */
using m3core.v3.type;

namespace m3core.v3.cmp {
public class ComboBoosters {
    public ComboBoosters() {
    }

    public ComboBoosters(TypePower boosterA, TypePower boosterB, TypePower combo) {
        this.boosterA = boosterA;
        this.boosterB = boosterB;
        this.combo = combo;
    }

    public TypePower boosterA { get; set; }

    public TypePower boosterB { get; set; }

    public TypePower combo { get; set; }

    /// <summary>
    /// Order does not matter: with boosterA X and boosterB Y, both (X, Y) and (Y, X) return true.
    /// </summary>
    public bool isCombo(TypePower bA, TypePower bB) {
        if (boosterA == bA && boosterB == bB ||
            boosterA == bB && boosterB == bA) {
            return true;
        }

        return false;
    }
}
}
