namespace m3core.v3.type {
/// <summary>
/// Index into a tile's links. DIR_0 to DIR_3 are the sides (j-1, i-1, j+1, i+1), DIR_4 to DIR_7
/// the diagonals clockwise from (i-1, j-1). DIR_NON (-1) means no direction.
/// </summary>
public enum Direction {
	DIR_NON = -1,
	DIR_0 = 0,
	DIR_1 = 1,
	DIR_2 = 2,
	DIR_3 = 3,
	DIR_4 = 4,
	DIR_5 = 5,
	DIR_6 = 6,
	DIR_7 = 7
}
}
