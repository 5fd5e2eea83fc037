/*
 * Holds two lookup tables: match masks tied to boosters, and booster pairs tied to combo powers.
 * It converts the whole object to and from JSON with Json.NET.
 */
using System.Collections.Generic;
using m3core.v3.type;
using Newtonsoft.Json;

namespace m3core.v3.cmp {
public class ConnectedBoosters {
    public ConnectedBoosters() {
        tiedBoosters = new List<MatchTiedBooster>();
        combosBoosters = new List<ComboBoosters>();
    }

    public List<MatchTiedBooster> tiedBoosters { get; set; }

    public List<ComboBoosters> combosBoosters { get; set; }

    public void addTiedBooster(TypeMatchMask typeMatch, TypePower booster) {
        tiedBoosters.Add(new MatchTiedBooster(typeMatch, booster));
    }

    public void addCombo(TypePower boosterA, TypePower boosterB, TypePower combo) {
        combosBoosters.Add(new ComboBoosters(boosterA, boosterB, combo));
    }

    /// <summary>
    /// Linear scan in insertion order: the first entry whose isMatch accepts the mask wins, and
    /// NO_POWER signals that nothing matched.
    /// </summary>
    public TypePower findTiedBooster(TypeMatchMask typeMatch) {
        foreach (var tBooster in tiedBoosters) {
            if (tBooster.isMatch(typeMatch)) {
                return tBooster.booster;
            }
        }

        return TypePower.NO_POWER;
    }

    /// <summary>
    /// The pair is matched in either order through isCombo; the first registered combo wins, and
    /// NO_POWER is returned otherwise.
    /// </summary>
    public TypePower findComboBooster(TypePower boosterA, TypePower boosterB) {
        foreach (var cBooster in combosBoosters) {
            if (cBooster.isCombo(boosterA, boosterB)) {
                return cBooster.combo;
            }
        }

        return TypePower.NO_POWER;
    }

    public string serializeObject() {
        return JsonConvert.SerializeObject(this);
    }

    public static ConnectedBoosters deserializeObject(string config) {
        return JsonConvert.DeserializeObject<ConnectedBoosters>(config);
    }
}
}
