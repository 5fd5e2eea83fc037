/*
 * Plain holder of a power-up's power and the cells it affects.
 */
using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.type;

namespace m3core.v3.cmp {
public class PowerUpAffect : IPowerUpAffect {
    public TypePower power { get; set; }

    public List<PVector2> positions { get; set; }
}
}
