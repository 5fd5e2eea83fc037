namespace m3core.v3.cmp {
/// <summary>
/// Preset the game caches before a level starts; the core defines no content for it.
/// </summary>
public class PackageInit {
}
}
