/*
 * Links a tile to another tile of type T and records its direction, its link type and an optional
 * portal destination; resetMarks clears the move, affect and enable marks but leaves visible as it
 * is.
 */
using m3core.v3.api;
using m3core.v3.type;


namespace m3core.v3.impl {
	public class TileLink<T> : ITileLink<T> {
		public TypeLink _type;

		public TileLink (T tile) {
			this.tile = tile;
		}

		public TileLink (T tile, Direction dir) {
			this.tile = tile;
			direction = dir;
		}

		public TypeLink type {
			get{ return _type; }
			set{ _type = value; }
		}

		public T tile { get; set; }

		public T linkPortal { get; set; }

		public bool move { get; set; }

		public bool affect { get; set; }

		public bool enable { get; set; }

		public bool visible { get; set; }

		public Direction direction { get; set; }

		public void resetMarks () {
			move = false;
			affect = false;
			enable = false;
		}
	}
}
