/*
 * Counts of level features and per-power totals. The constructor allocates numberPlague with two
 * slots, numberSand and numberSubstrate with three each, and an empty numberPowers map.
 */
using System.Collections.Generic;
using m3core.v3.type;

namespace m3core.v3.cmp {
public class LevelDescription {
    public bool isStandoff;
    public bool isHaveFireworks;
    public int numberTiles;
    public int numberPortals;
    public int numberLocked;
    public int numberStone;
    public int numberStopper;
    public int numberGrabs;
    public int[] numberSand;
    public int[] numberPlague;
    public int[] numberSubstrate;

    public Dictionary<TypePower, int> numberPowers;

    public LevelDescription() {
        numberPlague = new int[2];
        numberSand = new int[3];
        numberSubstrate = new int[3];
        numberPowers = new Dictionary<TypePower, int>();
    }
}
}
