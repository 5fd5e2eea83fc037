using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.cmp;

namespace m3core.v3.impl.tile {
	/// <summary>
	/// A cell of a booster mask: its place in the mask, its wave number and the links the blast
	/// follows from it.
	/// </summary>
	public class BTile {
		public BTile (PVector2 pos) {
			this.pos = pos;
			links = new List<ITileLink<BTile>> ();
		}

		public PVector2 pos { get; set; }
		public int number { get; set; }
		public List<ITileLink<BTile>> links { get; set; }
	}
}
