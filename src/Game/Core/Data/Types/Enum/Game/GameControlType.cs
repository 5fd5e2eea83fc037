namespace Modules.Game.Core.Data.Types.Enum.Game
{
    /// <summary>
    /// Who acts on the board now: nobody, the game (filling, resolving) or the player.
    /// </summary>
    public enum GameControlType
    {
        None,
        Game,
        Player
    }
}
