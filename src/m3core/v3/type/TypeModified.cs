/*
 * Eight kinds of modification, CREATE being 0 and so the default.
 */
namespace m3core.v3.type {
public enum TypeModified {
	CREATE = 0,
	DELETE = 1,
	UPDATE = 2,
	UPDATE_POWER = 3,
	UPDATE_PROPERTY = 4,
	UPDATE_PROPERTY_LAYER = 5,
	UPDATE_POSITION = 6,
	CURSOR = 7
}
}
