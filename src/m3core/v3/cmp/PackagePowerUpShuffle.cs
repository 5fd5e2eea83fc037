/*
 * Shuffle result in package form; the constructor presets the power-up type, the shuffle power and
 * the ACTIVE state.
 */
using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.type;

namespace m3core.v3.cmp {
/// <summary>
/// Package of the shuffle power-up: where each piece went.
/// </summary>
public class PackagePowerUpShuffle : IPackage {
    public PackagePowerUpShuffle() {
        typePackage = TypeActionPackage.POWER_UP;
        typePower = TypePower.POWER_UP_SHUFFLE;
        packageState = PackageState.ACTIVE;
    }

    public TypeActionPackage typePackage { get; set; }

    public TypePower typePower { get; set; }

    public PackageState packageState { get; set; }

    public int packageIndex { get; set; }

    /// <summary>
    /// The constructor does not create this list, so it stays null until assigned.
    /// </summary>
    public List<ShuffleUnit> units { get; set; }
}
}
