using m3core.v3.type;

namespace m3core.v3.api {
/// <summary>
/// One resolvable action handed to the game, handled as one task.
/// </summary>
public interface IPackage {
    TypeActionPackage typePackage { get; set; }
    TypePower typePower { get; set; }
    PackageState packageState { get; set; }
    int packageIndex { get; set; }
}
}
