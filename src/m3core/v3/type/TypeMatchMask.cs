/*
 * Mask kinds that ServiceSearchMatches.buildShape picks for each matched group of runs.
 */
namespace m3core.v3.type {
public enum TypeMatchMask {
	MASK_MATCH3 = 0,
	MASK_MATCH4_HOR = 1,
	MASK_MATCH4_VER = 2,
	MASK_MATCH5_HOR = 3,
	MASK_MATCH5_VER = 4,
	MASK_T = 5,
	MASK_L = 6
}
}
