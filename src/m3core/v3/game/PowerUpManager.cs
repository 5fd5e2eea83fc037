using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.type;

namespace m3core.v3.game {
/// <summary>
/// The power-ups of a level, registered by their constructors.
/// </summary>
public class PowerUpManager {
    private readonly Dictionary<TypePower, IPowerUp> powerUps = new Dictionary<TypePower, IPowerUp>();

    public PowerUpManager(CoreLogic core) {
        this.core = core;
    }

    public CoreLogic core { get; private set; }

    public void addPowerUp(IPowerUp powerUp) {
        powerUps[powerUp.typePower] = powerUp;
    }

    /// <summary>
    /// Null for a power that is no registered power-up.
    /// </summary>
    public IPowerUp findPowerUp(TypePower power) {
        IPowerUp powerUp;
        powerUps.TryGetValue(power, out powerUp);
        return powerUp;
    }
}
}
