namespace Modules.Game.Core.Data.Objects.Core.Packet.Types
{
    /// <summary>
    /// Kind of result the core hands back to the game; it names the packet class to cast to.
    /// </summary>
    public enum CoreProcessPacketType
    {
        Fill,
        Input,
        PossibleSteps,
        Shuffle,
        ActionMatches,
        ActionBoosters,
        ActionFireworks
    }
}
