/*
 * Mutable value type holding a row and a column. The None preset uses int.MinValue for both
 * values, which fails any check that requires non-negative coordinates, such as
 * GridBase.IsCoordsInBounds.
 */
using UnityEngine;

namespace Modules.Game.Core.Data.Objects.Grid.Base
{
	public struct GridCoord
	{
		public GridCoord (int row, int col)
		{
			_row = row;
			_col = col;
		}

		//
		// Properities
		//

		public int Row {
			get {
				return _row;
			}
			set {
				_row = value;
			}
		}

		public int Col {
			get {
				return _col;
			}
			set {
				_col = value;
			}
		}

		//
		// Presets
		//

		public static readonly GridCoord None = new GridCoord (int.MinValue, int.MinValue);
		/// <summary>
		/// Equals default(GridCoord), since both fields start at zero.
		/// </summary>
		public static readonly GridCoord Zero = new GridCoord (0, 0);
		public static readonly GridCoord One = new GridCoord (1, 1);

		//
		// Data
		//

		private int _row;
		private int _col;
	}
}
