/*
 * Four cursor kinds with fixed values 0 to 3.
 */
namespace m3core.v3.type {
public enum TypeCursorUnit {
	CURSOR_CREATE = 0,
	CURSOR_BOOSTER = 1,
	CURSOR_PIECE_COMBOB = 2,
	CURSOR_POWER_UP = 3
}
}
