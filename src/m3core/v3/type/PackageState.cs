namespace m3core.v3.type {
/// <summary>
/// INIT is 0, the state of a package nobody has placed yet.
/// </summary>
public enum PackageState {
	INIT = 0,
	ACTIVE = 1,
	PASSIVE = 2
}
}
