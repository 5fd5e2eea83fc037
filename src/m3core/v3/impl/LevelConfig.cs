using System.Collections.Generic;
using m3core.v3.cmp;
using m3core.v3.game.cmp;

namespace m3core.v3.impl {
	/// <summary>
	/// One level as stored in GameData/levels. map has one string a row, cells split by spaces:
	/// '#' no cell, '_' empty cell, '.' random jewel, a digit a jewel of that colour with an optional
	/// booster letter (h, v line, b bomb), 'X' a super booster, 'S' plus layers a stone, 'L' or 'F'
	/// plus colour a locked or frozen jewel. floor rows give floor layers in the same layout.
	/// colors lists the view colours the level uses; jewel colours in map index into it from 1.
	/// </summary>
	public class LevelConfig {
		public int seed { get; set; }
		public int[] colors { get; set; }
		public List<string> map { get; set; }
		public List<string> floor { get; set; }
		public LinkConfig links { get; set; }
		public List<TileConfig> tiles { get; set; }
		public Target target { get; set; }
		public List<SGTutorial> tutorial { get; set; }
	}
}
