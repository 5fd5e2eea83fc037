using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.game.api;
using m3core.v3.type;

namespace m3core.v3.service
{
	/// <summary>
	/// Gravity. In each round every falling piece moves one cell along its tile's main link (or
	/// through its portal) into an empty cell; failing that, along a side link into an empty cell
	/// that nothing can fill from above. Spawn tiles (INPUT) that are empty get a new jewel. Rounds
	/// repeat until nothing moves.
	/// </summary>
	public class ServiceFillField
	{
		public IField field;
		public ServiceCreateFieldElements sCreateElements;
		public ServiceColorize sColorize;

		private Dictionary<ITile, List<ITile>> sources;

		public List<TrafficInstruction> fill ()
		{
			findSources ();
			var moves = new Dictionary<IElement, TrafficInstruction> ();
			var order = new List<TrafficInstruction> ();
			bool changed = true;
			while (changed) {
				changed = false;
				var moved = new HashSet<IElement> ();
				for (int i = field.size.i - 1; i >= 0; i--) {
					for (int j = 0; j < field.size.j; j++) {
						IBox box = field.boxes [i, j];
						if (box.element == null || !box.element.property.falling || moved.Contains (box.element)) {
							continue;
						}
						IBox next = findNext (field.getTile (box));
						if (next == null) {
							continue;
						}
						IElement element = box.element;
						TrafficInstruction instruction;
						if (!moves.TryGetValue (element, out instruction)) {
							instruction = new TrafficInstruction ();
							instruction.path.Add (box.position.Clone ());
							moves.Add (element, instruction);
							order.Add (instruction);
						}
						box.element = null;
						next.element = element;
						instruction.path.Add (next.position.Clone ());
						moved.Add (element);
						changed = true;
					}
				}
				for (int i = 0; i < field.size.i; i++) {
					for (int j = 0; j < field.size.j; j++) {
						ITile tile = field.getTile (new PVector2 (i, j));
						IBox box = field.boxes [i, j];
						if (tile.typeTile != TypeTile.INPUT || box.element != null) {
							continue;
						}
						IElement element = sCreateElements.createElement (TypeElement.JEWEL, box);
						element.color = sColorize.nextColor ();
						TrafficInstruction instruction = new TrafficInstruction ();
						instruction.create = true;
						instruction.path.Add (box.position.Clone ());
						moves.Add (element, instruction);
						order.Add (instruction);
						changed = true;
					}
				}
			}
			foreach (KeyValuePair<IElement, TrafficInstruction> move in moves) {
				move.Value.element = GElement.convertToGObject (move.Key);
			}
			return order;
		}

		private IBox findNext (ITile tile)
		{
			ITile main = mainTarget (tile);
			if (main != null && field.getBox (main).element == null) {
				return field.getBox (main);
			}
			if (tile.enabledLinks == null) {
				return null;
			}
			foreach (Direction dir in tile.enabledLinks) {
				if (dir == Direction.DIR_NON) {
					continue;
				}
				ITileLink<ITile> link = tile.links [(int)dir];
				if (link == null || !link.enable || link.type != TypeLink.SIDE) {
					continue;
				}
				IBox box = field.getBox (link.tile);
				if (box.element == null && !canBeFilled (link.tile, new HashSet<ITile> ())) {
					return box;
				}
			}
			return null;
		}

		/// <summary>
		/// The tile a piece falls to: the main link's tile, or the exit of a portal.
		/// </summary>
		private ITile mainTarget (ITile tile)
		{
			ITileLink<ITile> link = tile.findMainLink ();
			if (link != null && link.enable) {
				return link.tile;
			}
			link = tile.findPortalLink ();
			return link != null ? link.linkPortal : null;
		}

		/// <summary>
		/// Whether a piece can still reach the tile from above: it spawns pieces, or a tile that
		/// feeds it holds a falling piece or can be filled itself.
		/// </summary>
		private bool canBeFilled (ITile tile, HashSet<ITile> visited)
		{
			if (tile.typeTile == TypeTile.INPUT) {
				return true;
			}
			if (!visited.Add (tile) || !sources.ContainsKey (tile)) {
				return false;
			}
			foreach (ITile source in sources [tile]) {
				IElement element = field.getBox (source).element;
				if (element != null ? element.property.falling : canBeFilled (source, visited)) {
					return true;
				}
			}
			return false;
		}

		private void findSources ()
		{
			sources = new Dictionary<ITile, List<ITile>> ();
			for (int i = 0; i < field.size.i; i++) {
				for (int j = 0; j < field.size.j; j++) {
					ITile tile = field.getTile (new PVector2 (i, j));
					if (tile.typeTile == TypeTile.HIDE) {
						continue;
					}
					ITile next = mainTarget (tile);
					if (next == null) {
						continue;
					}
					if (!sources.ContainsKey (next)) {
						sources.Add (next, new List<ITile> ());
					}
					sources [next].Add (tile);
				}
			}
		}
	}
}
