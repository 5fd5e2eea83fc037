using System.Collections.Generic;
using m3core.v3.game.api;
using m3core.v3.type;

namespace m3core.v3.cmp {
/// <summary>
/// One change of one cell inside a package: the element after (element) and before (lastState)
/// the change, the floor change, the hits it caused on neighbours and, for a booster caught in
/// the action, the chained package it fires.
/// </summary>
public class ActionUnit {
    public ActionUnit() {
        impactItems = new List<ActionUnit>();
    }

    public TypeModified typeModified { get; set; }

    public GElement element { get; set; }

    public GElement lastState { get; set; }

    public ActionUnitSub actionSubstrate { get; set; }

    public Package parent { get; set; }

    public Package chain { get; set; }

    public int color { get; set; }

    public int idx { get; set; }

    public int numberIteration { get; set; }

    public int numberPoints { get; set; }

    public PVector2 offsetPosition { get; set; }

    public List<ActionUnit> impactItems { get; set; }

    public bool isImpactAction { get; set; }

    public int score {
        get { return numberPoints; }
    }

    /// <summary>
    /// The element's cell, or the floor's cell when the unit only hit a floor.
    /// </summary>
    public PVector2 getPosition {
        get {
            if (element != null) {
                return element.position;
            }
            return actionSubstrate != null ? actionSubstrate.substrate.position : null;
        }
    }
}
}
