namespace m3core.v3.game {
/// <summary>
/// Record of a played game: the level and the seed it was played with.
/// </summary>
public class GameHistory {
    public int levelId { get; set; }

    public int seedId { get; set; }
}
}
