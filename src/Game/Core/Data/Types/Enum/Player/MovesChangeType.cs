namespace Modules.Game.Core.Data.Types.Enum.Player
{
    /// <summary>
    /// Why the player's moves count changed.
    /// </summary>
    public enum MovesChangeType
    {
        BoosterConversion
    }
}
