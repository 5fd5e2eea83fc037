/*
 * Models a grid cell at a position, with a fixed-size array of links to other tiles indexed by
 * Direction value; enabledLinks lists the directions currently in use. Links are created either
 * directly through setLink or through a TileConfig, and setConfig first clears the marks on the
 * existing links. The finders search this array by link type (MAIN, PORTAL_IN) or by the identity
 * of the target tile.
 */
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.type;

using System.Collections.Generic;

namespace m3core.v3.impl {
	public class Tile : ITile {
		/// <summary>
		/// Without numberLinks, links stays null: setLink and the finders then return early, but
		/// getLink throws on links.Length.
		/// </summary>
		public Tile (int i, int j) {
			this.position = new PVector2 (i, j);

		}

		public Tile (int i, int j, int numberLinks) {
			this.position = new PVector2 (i, j);
			this.links = new ITileLink<ITile>[numberLinks];
		}

		/// <summary>
		/// Builds a new PVector2 from the argument instead of storing the caller's instance.
		/// </summary>
		public Tile (PVector2 position) {
			this.position = new PVector2 (position);

		}

		public Tile (PVector2 position, int numberLinks) {
			this.position = new PVector2 (position);
			this.links = new ITileLink<ITile>[numberLinks];
		}

		public int id { get; set; }

		public int idx { get; set; }

		public bool isInside { get; set; }

		public TypeTile typeTile { get; set; }

		public PVector2 position { get; set; }

		public List<Direction> enabledLinks { get; set; }

		public ITileLink<ITile>[] links { get; set; }

		/// <summary>
		/// Negative indexes and null tiles are ignored, and a null tile leaves any existing link in
		/// that slot in place. The slot index also becomes the link's direction, so the two always
		/// agree; an index past the array end throws.
		/// </summary>
		public void setLink (ITile tile, int idx) {
			if (this.links == null) {
				return;
			}
			if (idx < 0) {
				return;
			}
			if (tile != null) {
				ITileLink<ITile> link = new TileLink<ITile> (tile);
				link.direction = (Direction)idx;
				links [idx] = link;
			}
		}

		public void setLink (ITile tile, Direction direction) {
			this.setLink (tile, (int)direction);
		}

		/// <summary>
		/// Out-of-range indexes and empty slots both give null.
		/// </summary>
		public ITileLink<ITile> getLink (int idx) {
			if (idx < 0 || idx > links.Length - 1) {
				return null;
			}
			return this.links [idx];
		}

		public ITileLink<ITile> getLink (Direction direction) {
			return this.getLink ((int)direction);
		}

		public void setConfigType (TileConfig config) {
			config.setType (this);
		}

		/// <summary>
		/// Marks are cleared before the config re-links the tile; a null config leaves the links
		/// untouched.
		/// </summary>
		public void setConfig (IField field, TileConfig config) {
			if (config == null) {
				return;
			}
			this.resetAllLinks ();
			config.setLinks (field, this);
		}

		public ITileLink<ITile> findMainLink () {
			if (this.links == null) {
				return null;
			}
			foreach (ITileLink<ITile> link in links) {
				if (link != null && link.type == TypeLink.MAIN) {
					return link;
				}
			}
			return null;
		}

		/// <summary>
		/// Casting to object forces reference comparison, so only the same tile instance matches.
		/// </summary>
		public ITileLink<ITile> findLinkByTile (ITile tile) {
			if (links == null || tile == null) {
				return null;
			}
			foreach (ITileLink<ITile> link in links) {
				if (link == null || link.tile == null) {
					continue;
				}
				if ((object)link.tile == (object)tile) {
					return link;
				}
			}
			return null;
		}

		/// <summary>
		/// Only slots whose directions are listed in enabledLinks are searched, skipping DIR_NON;
		/// each direction value is used as the slot index.
		/// </summary>
		public ITileLink<ITile> findEnableLinkByTile (ITile tile) {
			if (links == null || tile == null || this.enabledLinks == null) {
				return null;
			}
			foreach (Direction dir in this.enabledLinks) {
				if (dir == Direction.DIR_NON || links [(int)dir] == null) {
					continue;
				}
				if ((object)links [(int)dir].tile == (object)tile) {
					return links [(int)dir];
				}
			}
			return null;
		}

		private void resetAllLinks () {
			if (links != null) {
				foreach (ITileLink<ITile> link in links) {
					if (link != null) {
						link.resetMarks ();
					}
				}
			}
		}

		/// <summary>
		/// For each index below links.Length, this reads the i-th enabled direction (or -1 once
		/// past the end of enabledLinks) and collects the PORTAL_IN link in that slot.
		/// </summary>
		public List<ITileLink<ITile>> findPortalLinks () {
			if (this.links == null || this.enabledLinks == null) {
				return null;
			}
			List<ITileLink<ITile>> result = new List<ITileLink<ITile>> ();
			for (int i = 0; i < links.Length; i++) {
				Direction dir = (Direction)((this.enabledLinks.Count > i) ? (int)this.enabledLinks [i] : -1);
				if (dir == Direction.DIR_NON) {
					continue;
				}
				ITileLink<ITile> link = links [(int)dir];
				if (link != null && link.type == TypeLink.PORTAL_IN) {
					result.Add (link);
				}
			}
			return result;
		}

		/// <summary>
		/// Scans every slot regardless of enabledLinks, although a null enabledLinks still makes it
		/// return null.
		/// </summary>
		public ITileLink<ITile> findPortalLink () {
			if (this.links == null || this.enabledLinks == null) {
				return null;
			}
			for (int i = 0; i < links.Length; i++) {
				ITileLink<ITile> link = links [i];
				if (link != null && link.type == TypeLink.PORTAL_IN) {
					return link;
				}
			}
			return null;
		}

		/// <summary>
		/// Walks the slots in the same way as findPortalLinks but returns the first PORTAL_IN link
		/// it finds.
		/// </summary>
		public ITileLink<ITile> findPortalSideLink () {
			if (this.links == null || this.enabledLinks == null) {
				return null;
			}
			for (int i = 0; i < links.Length; i++) {
				Direction dir = (Direction)((this.enabledLinks.Count > i) ? (int)this.enabledLinks [i] : -1);
				if (dir == Direction.DIR_NON) {
					continue;
				}
				ITileLink<ITile> link = links [(int)dir];
				if (link != null && link.type == TypeLink.PORTAL_IN) {
					return link;
				}
			}
			return null;
		}
	}
}
