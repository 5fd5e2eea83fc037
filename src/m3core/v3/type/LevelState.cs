/*
 * Five level outcomes with fixed values; NO_STATE, 0, is the default.
 */
namespace m3core.v3.type {
public enum LevelState {
	NO_STATE = 0,
	COMPLETE = 1,
	FAIL = 2,
	NO_MORE_MOVES = 3,
	FIREWORK = 4
}
}
