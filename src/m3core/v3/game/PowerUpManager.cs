using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.type;

namespace m3core.v3.game {
/// <summary>
/// The power-ups of a level, registered by their constructors (before they set their power,
/// so they are looked up by power only when asked for).
/// </summary>
public class PowerUpManager {
    private readonly List<IPowerUp> powerUps = new List<IPowerUp>();

    public PowerUpManager(CoreLogic core) {
        this.core = core;
    }

    public CoreLogic core { get; private set; }

    public void addPowerUp(IPowerUp powerUp) {
        powerUps.Add(powerUp);
    }

    /// <summary>
    /// Null for a power that is no registered power-up.
    /// </summary>
    public IPowerUp findPowerUp(TypePower power) {
        return powerUps.Find(p => p.typePower == power);
    }
}
}
