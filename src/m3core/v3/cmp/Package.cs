using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.type;

namespace m3core.v3.cmp {
/// <summary>
/// One resolvable action (a match, a booster, a combo or a power-up) with the units it changed.
/// </summary>
public class Package : IPackage {
    public Package() {
        packageUnits = new List<ActionUnit>();
        cursorsUnits = new List<CursorUnit>();
        typeMatch = TypeMatchShape.NONE;
    }

    public TypeActionPackage typePackage { get; set; }

    public TypePower typePower { get; set; }

    public TypeMatchShape typeMatch { get; set; }

    public PackageState packageState { get; set; }

    public int packageIndex { get; set; }

    public int numberIteration { get; set; }

    public int numberPoints { get; set; }

    public int colorMatch { get; set; }

    public List<ActionUnit> packageUnits { get; set; }

    public List<CursorUnit> cursorsUnits { get; set; }

    public ActionUnit parent { get; set; }

    public Package preModification { get; set; }

    /// <summary>
    /// A match scores its own points (a match of three has its pieces' points added in); any other
    /// package adds the points of each unit.
    /// </summary>
    public int score {
        get {
            if (typePackage == TypeActionPackage.MATCH) {
                return numberPoints;
            }
            int result = numberPoints;
            foreach (var unit in packageUnits) {
                result += unit.score;
            }
            return result;
        }
    }

    /// <summary>
    /// This package's score plus that of every package it chained.
    /// </summary>
    public int totalScore {
        get {
            int result = score;
            foreach (var unit in packageUnits) {
                if (unit.chain != null) {
                    result += unit.chain.totalScore;
                }
            }
            return result;
        }
    }

    public List<Package> findChainPackages() {
        var result = new List<Package>();
        foreach (var unit in packageUnits) {
            if (unit.chain != null) {
                result.Add(unit.chain);
            }
        }
        return result;
    }

    public ActionUnit findUnitByPosition(PVector2 position) {
        foreach (var unit in packageUnits) {
            if (position.Equals(unit.getPosition)) {
                return unit;
            }
        }
        return null;
    }
}
}
