using m3core.v3.type;

namespace m3core.v3.game.cmp {
/// <summary>
/// One tutorial step of a level: its kind, the move it belongs to and the power-up it shows.
/// </summary>
public class SGTutorial {
    public TypeTutorial type { get; set; }

    public int numberStep { get; set; }

    public TypePower activePowerUp { get; set; }
}
}
