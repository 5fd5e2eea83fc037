/*
 * Declares no members, so its default value, 0, is unnamed.
 */
namespace m3core.v3.type {
public enum TypeField {
}
}
