using m3core.v3.cmp;
using m3core.v3.game;
using m3core.v3.type;

namespace m3core.v3.api {
/// <summary>
/// A player power-up: checks the chosen positions and, on input, queues its action package.
/// </summary>
public interface IPowerUp {
    PowerUpManager manager { get; set; }
    TypeInput typeInput { get; set; }
    TypePower typePower { get; set; }

    bool isInputable(PVector2 position);
    TypeInputResult valid(params PVector2[] position);
    IPowerUpAffect selected(params PVector2[] position);
    TypeInputResult input(params PVector2[] position);
}
}
