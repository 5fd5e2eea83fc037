/*
 * Four link kinds; SIDE, value 0, is the default.
 */
namespace m3core.v3.type {
public enum TypeLink {
	SIDE = 0,
	MAIN = 1,
	PORTAL_IN = 2,
	PORTAL_OUT = 3
}
}
