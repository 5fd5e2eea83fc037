/*
 * Abstract base for a rectangular grid of rows and columns. It stores counts and tile
 * measurements, and leaves the mapping between coordinates, positions and directions to derived
 * classes. The constructor derives the total count and the half sizes once. Derived classes can
 * use IsCoordsInBounds for range checks.
 */
using Modules.Game.Core.Data.Objects.Grid.Types;
using UnityEngine;

namespace Modules.Game.Core.Data.Objects.Grid.Base
{
	public abstract class GridBase
	{
		protected GridBase (int rowsCount, int colsCount, Vector2 tileSize, Vector2 tileSpacing)
		{
			_rowsCount = rowsCount;
			_colsCount = colsCount;
			// Example: 9 rows and 8 columns give 72 cells.
			_totalCount = rowsCount * colsCount;

			_tileSize = tileSize;
			// Half values are precomputed, so a tile of (1, 1) gives a half size of (0.5, 0.5),
			// and a spacing of (0.1, 0.2) gives a half spacing of (0.05, 0.1).
			_tileHalfSize = _tileSize * 0.5f;
			_tileSpacing = tileSpacing;
			_tileHalfSpacing = _tileSpacing * 0.5f;
		}

		//
		// Properties
		//

		public int RowsCount {
			get {
				return _rowsCount;
			}
		}

		public int ColsCount {
			get {
				return _colsCount;
			}
		}

		public int TotalCount {
			get {
				return _totalCount;
			}
		}

		public Vector2 TileSize {
			get {
				return _tileSize;
			}
		}

		public Vector2 TileHalfSize {
			get {
				return _tileHalfSize;
			}
		}

		public Vector2 TileSpacing {
			get {
				return _tileSpacing;
			}
		}

		public Vector2 TileHalfSpacing {
			get {
				return _tileHalfSpacing;
			}
		}

		public Vector2 TotalSize {
			get {
				return _totalSize;
			}
		}

		public Vector2 TotalHalfSize {
			get {
				return _totalHalfSize;
			}
		}

		//
		// Methods
		//

		public abstract Vector2 GetPositionByCoords (int row, int col);

		public abstract Vector2 GetPositionByCoords (int row, int col, int offset, GridDirection direction);

		public abstract GridCoord GetCoordsByPosition (Vector2 position);

		public abstract GridDirection GetDirectionByPosition (Vector2 fromPosition, Vector2 toPosition, bool straightConstraints);

		public abstract GridDirection GetDirection (Vector2 direction, bool straightConstraints);

		public abstract GridDirection GetInvertedDirection (GridDirection direction);

		protected bool IsCoordsInBounds (int row, int col)
		{
			// Rows and columns are zero-based with exclusive upper bounds. On a 9×8 grid, (8, 7)
			// is inside, while (9, 0) and (0, -1) are outside.
			return row >= 0 && row < _rowsCount && col >= 0 && col < _colsCount;
		}

		//
		// Data
		//

		protected int _rowsCount;
		protected int _colsCount;
		protected int _totalCount;

		protected Vector2 _tileSize;
		protected Vector2 _tileHalfSize;
		protected Vector2 _tileSpacing;
		protected Vector2 _tileHalfSpacing;

		/// <summary>
		/// The constructor does not assign this field or _totalHalfSize, so both stay at
		/// Vector2.zero unless a derived class sets them.
		/// </summary>
		protected Vector2 _totalSize;
		protected Vector2 _totalHalfSize;
	}
}
