using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.type;

namespace m3core.v3.impl {
	/// <summary>
	/// Board of size.i rows and size.j columns; every cell has a tile and a box, hidden cells
	/// included.
	/// </summary>
	public class Field : IField {
		private ITile[,] tiles;

		public Field (int rows, int columns) {
			size = new PVector2 (rows, columns);
			boxes = new IBox[rows, columns];
			tiles = new ITile[rows, columns];
			for (int i = 0; i < rows; i++) {
				for (int j = 0; j < columns; j++) {
					boxes [i, j] = new Box (new PVector2 (i, j));
					Tile tile = new Tile (i, j, 8);
					tile.id = i * columns + j;
					tile.idx = tile.id;
					tile.typeTile = TypeTile.NORMAL;
					tiles [i, j] = tile;
				}
			}
		}

		public PVector2 size { get; private set; }
		public IBox[,] boxes { get; private set; }

		private bool isInside (PVector2 position) {
			return position != null && position.i >= 0 && position.j >= 0 && position.i < size.i && position.j < size.j;
		}

		public IBox getBox (PVector2 position) {
			return isInside (position) ? boxes [position.i, position.j] : null;
		}

		public IBox getBox (ITile tile) {
			return tile == null ? null : getBox (tile.position);
		}

		public ITile getTile (PVector2 position) {
			return isInside (position) ? tiles [position.i, position.j] : null;
		}

		public ITile getTile (IBox box) {
			return box == null ? null : getTile (box.position);
		}

		/// <summary>
		/// Same directions as the booster masks: DIR_0 to DIR_3 are (j-1), (i-1), (j+1), (i+1), and
		/// DIR_4 to DIR_7 the diagonals clockwise from (i-1, j-1). The result may lie outside.
		/// </summary>
		public PVector2 getPositionByDirectionRect (Direction direction, PVector2 position) {
			switch (direction) {
			case Direction.DIR_0: return new PVector2 (position.i, position.j - 1);
			case Direction.DIR_1: return new PVector2 (position.i - 1, position.j);
			case Direction.DIR_2: return new PVector2 (position.i, position.j + 1);
			case Direction.DIR_3: return new PVector2 (position.i + 1, position.j);
			case Direction.DIR_4: return new PVector2 (position.i - 1, position.j - 1);
			case Direction.DIR_5: return new PVector2 (position.i - 1, position.j + 1);
			case Direction.DIR_6: return new PVector2 (position.i + 1, position.j + 1);
			case Direction.DIR_7: return new PVector2 (position.i + 1, position.j - 1);
			}
			return new PVector2 (position);
		}
	}
}
