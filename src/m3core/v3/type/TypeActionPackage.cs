/*
 * Eight kinds of package action, numbered 0 to 7 explicitly.
 */
namespace m3core.v3.type {
public enum TypeActionPackage {
	MATCH = 0,
	BOOSTER = 1,
	BOOSTER_COMBO = 2,
	POWER_UP = 3,
	FIREWORKS = 4,
	PLAGUE_GROW = 5,
	GRAB_BOOTS = 6,
	PRE_MODIFIER = 7
}
}
