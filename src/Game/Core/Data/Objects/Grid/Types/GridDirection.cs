/*
 * Directions on the grid: four straight, four diagonal, and None.
 */
namespace Modules.Game.Core.Data.Objects.Grid.Types
{
    public enum GridDirection
    {
        None,
        Up,
        Down,
        Left,
        Right,
        UpLeft,
        UpRight,
        DownLeft,
        DownRight
    }
}
