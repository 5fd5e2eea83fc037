namespace m3core.v3.type {
/// <summary>
/// JEWEL is 0, so a property read from data without a type is a jewel.
/// </summary>
public enum TypeElement {
	JEWEL = 0,
	SUBSTRATE = 1,
	STONE = 2,
	COLOR_STONE = 3,
	LOCKED = 4,
	FREEZE = 5,
	GAG = 6,
	STOPPER = 7,
	PLAGUE = 8,
	PLAGUE_BASE = 9,
	GRAB = 10,
	GRAB_1 = 11,
	GRAB_2 = 12,
	GRAB_3 = 13,
	TROGGLEHUMPERS = 14
}
}
