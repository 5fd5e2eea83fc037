/*
 * Kinds of game state; None is the only member declared.
 */
namespace Modules.Game.Core.Data.Types.Enum.Game
{
    public enum GameStateType
    {
        None
    }
}
