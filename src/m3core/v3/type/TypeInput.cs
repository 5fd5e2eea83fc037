namespace m3core.v3.type {
/// <summary>
/// NONE needs no position, TAP one position, SWAP two.
/// </summary>
public enum TypeInput {
	NONE = 0,
	SWAP = 1,
	TAP = 2
}
}
