/*
 * Maps grid cells to 2D positions and back, and sorts movement vectors into grid directions. The
 * constructor works out the board's total size from tile size and spacing. CalculatePosition
 * places a cell's centre so that the whole board is centred on the origin, with row 0 at the top.
 * CalculateCoords undoes those same shifts in reverse order to find the cell under a point. The
 * public overrides only forward to these private helpers, and GetDirection can optionally force
 * diagonal vectors onto the nearer straight direction.
 */
using Modules.Game.Core.Data.Objects.Grid.Base;
using Modules.Game.Core.Data.Objects.Grid.Types;
using UnityEngine;

namespace Modules.Game.Core.Data.Objects.Grid.Rect
{
    public partial class RectGrid : GridBase
    {
        public RectGrid(int rowsCount, int colsCount, Vector2 tileSize, Vector2 tileSpacing)
            : base(rowsCount, colsCount, tileSize, tileSpacing)
        {
            // Each axis counts every tile plus one spacing gap before each tile and one after the
            // last, hence cols + 1 gaps. For example, 3 columns of 1.0 with spacing 0.1 give 3 +
            // 0.4 = 3.4, so the half size is 1.7.
            _totalSize = new Vector2(
                _tileSize.x * colsCount + tileSpacing.x * (colsCount + 1),
                _tileSize.y * rowsCount + tileSpacing.y * (rowsCount + 1));
            _totalHalfSize = _totalSize * 0.5f;
        }
        public override Vector2 GetPositionByCoords(int row, int col)
        {
            return CalculatePosition(row, col);
        }

        public override Vector2 GetPositionByCoords(int row, int col, int offset, GridDirection direction)
        {
            return CalculatePosition(row, col, offset, direction);
        }

        public override GridCoord GetCoordsByPosition(Vector2 position)
        {
            return CalculateCoords(position);
        }

        public override GridDirection GetDirectionByPosition(Vector2 fromPosition, Vector2 toPosition, bool straightConstraints)
        {
            Vector2 direction = toPosition - fromPosition;

            return GetDirection(direction, straightConstraints);
        }

        public override GridDirection GetDirection(Vector2 direction, bool straightConstraints)
        {
            GridDirection gridDirection = GridDirection.None;

            // A zero vector normalizes to zero, matches no branch below and returns None.
            Vector2 dirForward = direction.normalized;
            float dirAngle = 0f;

            if (straightConstraints)
            {
                // Atan2(x, y) measures clockwise from straight up. After negatives are wrapped, 90
                // is right, 180 is down and 270 is left.
                dirAngle = Mathf.Atan2(direction.x, direction.y) * Mathf.Rad2Deg;
                if (dirAngle < 0f)
                {
                    dirAngle += 360f;
                }
            }

            // For a unit vector, |x| < 0.5 means within 30 degrees of vertical, so each straight
            // direction owns a 60-degree cone. A component of exactly ±0.5 falls through to a
            // diagonal.
            if (dirForward.y > 0f && dirForward.x > -0.5f && dirForward.x < 0.5f)
            {
                gridDirection = GridDirection.Up;
            }
            else if (dirForward.y < 0f && dirForward.x > -0.5f && dirForward.x < 0.5f)
            {
                gridDirection = GridDirection.Down;
            }
            else if (dirForward.x < 0f && dirForward.y > -0.5f && dirForward.y < 0.5f)
            {
                gridDirection = GridDirection.Left;
            }
            else if (dirForward.x > 0f && dirForward.y > -0.5f && dirForward.y < 0.5f)
            {
                gridDirection = GridDirection.Right;
            }
            else if (dirForward.y > 0f && dirForward.x < 0f)
            {
                // Only angles from 300 to 330 degrees reach here, because the Up and Left cones
                // take the rest, and 315 splits that band evenly.
                if (straightConstraints)
                {
                    gridDirection = dirAngle <= 315f ? GridDirection.Left : GridDirection.Up;
                }
                else
                {
                    gridDirection = GridDirection.UpLeft;
                }
            }
            else if (dirForward.y > 0f && dirForward.x > 0f)
            {
                // Example: (1, 1) normalizes to (0.707, 0.707) and misses both cones. At 45
                // degrees it gives Right with constraints and UpRight without.
                if (straightConstraints)
                {
                    gridDirection = dirAngle >= 45f ? GridDirection.Right : GridDirection.Up;
                }
                else
                {
                    gridDirection = GridDirection.UpRight;
                }
            }
            else if (dirForward.y < 0f && dirForward.x < 0f)
            {
                // This is the 210–240 degree band, split at 225.
                if (straightConstraints)
                {
                    gridDirection = dirAngle >= 225f ? GridDirection.Left : GridDirection.Down;
                }
                else
                {
                    gridDirection = GridDirection.DownLeft;
                }
            }
            else if (dirForward.y < 0f && dirForward.x > 0f)
            {
                // This is the 120–150 degree band, split at 135.
                if (straightConstraints)
                {
                    gridDirection = dirAngle <= 135f ? GridDirection.Right : GridDirection.Down;
                }
                else
                {
                    gridDirection = GridDirection.DownRight;
                }
            }

            return gridDirection;
        }
        public override GridDirection GetInvertedDirection(GridDirection direction)
        {
            GridDirection gridDirection = GridDirection.None;
            // None, and any value not listed, keeps the None default.
            switch (direction)
            {
                case GridDirection.Left:
                    gridDirection = GridDirection.Right;
                    break;
                case GridDirection.Up:
                    gridDirection = GridDirection.Down;
                    break;
                case GridDirection.Right:
                    gridDirection = GridDirection.Left;
                    break;
                case GridDirection.Down:
                    gridDirection = GridDirection.Up;
                    break;
                case GridDirection.UpLeft:
                    gridDirection = GridDirection.DownRight;
                    break;
                case GridDirection.UpRight:
                    gridDirection = GridDirection.DownLeft;
                    break;
                case GridDirection.DownRight:
                    gridDirection = GridDirection.UpLeft;
                    break;
                case GridDirection.DownLeft:
                    gridDirection = GridDirection.UpRight;
                    break;
            }
            return gridDirection;
        }

        private Vector2 CalculatePosition(int row, int col)
        {
            // Gives the cell's top-left corner measured from the board's top-left corner, with one
            // spacing gap before the first row and the first column.
            Vector2 position = new Vector2(
                _tileSize.x * col + _tileSpacing.x * (col + 1),
                _tileSize.y * row + _tileSpacing.y * (row + 1));
            position.x = position.x * 1f;
            // Negating y makes higher row numbers lie lower on screen.
            position.y = position.y * -1f;
            // Moves from the cell's corner to its centre, then shifts so that the board's centre
            // sits at the origin. With the 3x3 example and a half tile of 0.5, cell (0, 0) lands
            // at (-1.1, 1.1) and cell (1, 1) at (0, 0).
            position += new Vector2(_tileHalfSize.x, -_tileHalfSize.y);
            position += new Vector2(-_totalHalfSize.x, _totalHalfSize.y);
            return position;
        }
        private Vector2 CalculatePosition(int row, int col, int offset, GridDirection direction)
        {
            // Up lowers the row because row 0 is the top row. The shifted cell is not clamped, so
            // the returned position may lie off the board.
            switch (direction)
            {
                case GridDirection.Left:
                    col -= offset;
                    break;
                case GridDirection.Up:
                    row -= offset;
                    break;
                case GridDirection.Right:
                    col += offset;
                    break;
                case GridDirection.Down:
                    row += offset;
                    break;
                case GridDirection.UpLeft:
                    row -= offset;
                    col -= offset;
                    break;
                case GridDirection.UpRight:
                    row -= offset;
                    col += offset;
                    break;
                case GridDirection.DownRight:
                    row += offset;
                    col += offset;
                    break;
                case GridDirection.DownLeft:
                    row += offset;
                    col -= offset;
                    break;
            }
            return CalculatePosition(row, col);
        }

        /// <summary>
        /// The inverse of CalculatePosition: the cell whose pitch holds the position, or
        /// GridCoord.None off the board.
        /// </summary>
        private GridCoord CalculateCoords(Vector2 position)
        {
            // Undoes the two shifts from CalculatePosition in reverse order, then flips y back so
            // that rows count downward.
            position -= new Vector2(-_totalHalfSize.x, _totalHalfSize.y);
            position -= new Vector2(_tileHalfSize.x, -_tileHalfSize.y);
            position.y = position.y * -1f;
            // Divides by the pitch (tile plus spacing) and rounds, so a point in a gap snaps to
            // the nearer cell. For example, the origin on the 3x3 board gives (1.2 - 0.1) / 1.1 =
            // 1 on both axes. Mathf.RoundToInt sends exact halves to the even index.
            int col = Mathf.RoundToInt((position.x - _tileSpacing.x) / (_tileSize.x + _tileSpacing.x));
            int row = Mathf.RoundToInt((position.y - _tileSpacing.y) / (_tileSize.y + _tileSpacing.y));
            // Any index outside 0..RowsCount-1 or 0..ColsCount-1 returns None instead of a clamped
            // cell.
            if (row < 0 || col < 0 || row >= RowsCount || col >= ColsCount)
            {
                return GridCoord.None;
            }
            return new GridCoord(row, col);
        }
    }
}
