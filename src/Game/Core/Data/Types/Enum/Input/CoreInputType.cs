namespace Modules.Game.Core.Data.Types.Enum.Input
{
    /// <summary>
    /// What the player's input asks of the core: a swap of two pieces or one of the power-ups.
    /// </summary>
    public enum CoreInputType
    {
        Swap,
        PowerupRemoveOne,
        PowerupRemoveLine,
        PowerupRemove3Group3x3,
        PowerupSwapTwo,
        PowerupShuffle
    }
}
