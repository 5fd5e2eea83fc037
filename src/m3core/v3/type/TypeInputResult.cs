/*
 * Three input results; CORRECT is 0 and so the default.
 */
namespace m3core.v3.type {
public enum TypeInputResult {
	CORRECT = 0,
	INCORRECT = 1,
	ERROR = 2
}
}
