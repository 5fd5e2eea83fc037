/*
 * Declares value-only enumerations; most members carry explicit numbers, while TypeStrategy,
 * TypeTrSetting, TypeSGDirection and TypeTutorial number theirs implicitly from zero.
 */
namespace m3core.v3.type {
public enum TypeSid{
	/// <summary>
	/// As the zero member, N is what an unassigned TypeSid field holds.
	/// </summary>
	N = 0,
	A = 1, 
	B = 2,
	C = 3
}

public enum TypeTile{
	NO_TYPE = 0,
	INPUT = 1,
	INPUT_SPECIAL = 2,
	OUTPUT =3,
	NORMAL = 4,
	HIDE = 5
}


public enum TypeState{
	NO_STATE = 0,
	BASE_A = 1,
	BASE_B = 2,
	BASE_C = 3,
	BASE_D = 4,
	HIDE = 5
}

public enum TypeSelect{
	NO_SELECT = 0,
	SELECT_1 = 1,
	SELECT_2 = 2,
	SELECT_3 = 3
}

public enum TypeTarget{
	NONE = 0,
	HIGHT_SCORE = 1,
	RECIPE = 2,
	RECIPE_SPECIAL = 3,
	CLEAR_FLOOR = 4,
	STANDOFF = 5,
	CLOSE_THE_MOUTH = 6
}


public enum TypeStrategy{
	/// <summary>
	/// Numbered implicitly, so TARGET is 0, BOOSTER 1 and SIMPLE_MATCH 2; inserting or reordering
	/// members changes these values.
	/// </summary>
	TARGET,
	BOOSTER,
	SIMPLE_MATCH
}


public enum TypeTrSetting{
	NONE,
	USER_SCORE,
	SCORE,
	FLOOR,
	ELEMENT,
	UNION
}

public enum TypeStepMemento{
	NO_TYPE = 0,
	EMPTY_STEP = 1,
	BOOSTER_TARGET_STEP= 2,
	BOOSTER_STEP = 3,
	TARGET_STEP = 4,
	FORCED_STEP = 5
}

public enum TypeSGDirection {
	NONE,
	TOP,
	DOWN,
	FORCED_TOP,
	FORCED_DOWN
}

public enum TypeTutorial {
    NO_TYPE,
    MATCH_SET,
    POWER_UP_BUY,
    POWER_UP_ENABLE,
    POWER_UP_SET,
    POWER_UP_ACTION,
    HINT,
    BACKLIGHT
}

}
