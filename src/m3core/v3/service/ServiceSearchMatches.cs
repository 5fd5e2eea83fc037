/*
 * Collects same-coloured runs of three or more along rows and columns, merges runs that share a
 * box into groups, and turns each group into an MShapeContainer with a mask type and its boxes.
 * matchColor is the single colour test for both run collection and the move check, which swaps
 * neighbouring elements in place, looks for a run and swaps them back.
 */
using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.impl;
using m3core.v3.type;

namespace m3core.v3.service
{
	/// <summary>
	/// Finds the matches on the field (runs of three or more pieces of one colour, joined into one
	/// shape when they share a piece) and the moves that would make one.
	/// </summary>
	public class ServiceSearchMatches
	{
		/// <summary>
		/// Must be set before any call; every method reads the board through it.
		/// </summary>
		public IField field;

		/// <summary>
		/// A run of five or more makes MATCH5; crossing runs make L when they meet at an end of
		/// both, T otherwise, with the shared piece first; a run of four makes MATCH4.
		/// </summary>
		public List<MShapeContainer> findMatches ()
		{
			List<List<IBox>> runs = findRuns ();
			// A group is a list of run indices; owner maps each box to its current group, so a run
			// touching any owned box absorbs that group.
			var groups = new List<List<int>> ();
			var owner = new Dictionary<IBox, List<int>> ();
			for (int r = 0; r < runs.Count; r++) {
				var group = new List<int> { r };
				foreach (IBox box in runs [r]) {
					List<int> other;
					// Remove fails if that group was already absorbed through an earlier box of
					// this run, so it is never merged twice. Example: row run A,B,C then column
					// run C,D,E gives the group {1,0}.
					if (owner.TryGetValue (box, out other) && groups.Remove (other)) {
						group.AddRange (other);
					}
				}
				groups.Add (group);
				foreach (int g in group) {
					foreach (IBox box in runs [g]) {
						owner [box] = group;
					}
				}
			}

			var result = new List<MShapeContainer> ();
			foreach (List<int> group in groups) {
				result.Add (buildShape (runs, group));
			}
			return result;
		}

		/// <summary>
		/// Neighbour pairs whose swap would make a match, or that are two boosters, or a super
		/// booster and a jewel.
		/// </summary>
		public List<StepMatch> findPossibleSteps ()
		{
			var result = new List<StepMatch> ();
			for (int i = 0; i < field.size.i; i++) {
				for (int j = 0; j < field.size.j; j++) {
					IBox box = field.boxes [i, j];
					if (!isSwappable (box)) {
						continue;
					}
					// Only the right and lower neighbours are tried, so each adjacent pair is
					// tested once.
					foreach (Direction dir in new[] { Direction.DIR_2, Direction.DIR_3 }) {
						IBox near = field.getBox (field.getPositionByDirectionRect (dir, box.position));
						if (near == null || !isSwappable (near)) {
							continue;
						}
						if (isStep (box, near)) {
							StepMatch step = new StepMatch ();
							step.actionElements = box.element;
							step.actionDirection = dir;
							result.Add (step);
						}
					}
				}
			}
			return result;
		}

		public bool isSwappable (IBox box)
		{
			return box != null && box.element != null && box.element.property.swap && field.getTile (box).typeTile != TypeTile.HIDE;
		}

		private bool isStep (IBox a, IBox b)
		{
			TypePower pa = a.element.power;
			TypePower pb = b.element.power;
			// Two powered elements, or a super booster with any swappable partner, count as a move
			// without a colour test.
			if (pa != TypePower.NONE && pb != TypePower.NONE || pa == TypePower.BOOSTER_SUPER || pb == TypePower.BOOSTER_SUPER) {
				return true;
			}
			// The swap happens on the live boxes and is undone before returning, which leaves the
			// field as it was.
			IElement element = a.element;
			a.element = b.element;
			b.element = element;
			bool result = isInRun (a) || isInRun (b);
			b.element = a.element;
			a.element = element;
			return result;
		}

		private bool isInRun (IBox box)
		{
			int color = matchColor (box);
			if (color <= 0) {
				return false;
			}
			// Both sides add up: one match on the left and one on the right gives 1 + 1 = 2, a
			// line of three with the box.
			return countLine (box, color, Direction.DIR_0) + countLine (box, color, Direction.DIR_2) >= 2 ||
				countLine (box, color, Direction.DIR_1) + countLine (box, color, Direction.DIR_3) >= 2;
		}

		private int countLine (IBox box, int color, Direction dir)
		{
			int count = 0;
			PVector2 pos = field.getPositionByDirectionRect (dir, box.position);
			// A null or unmatchable box gives 0, which is never the positive colour being
			// followed, so the walk stops there.
			while (matchColor (field.getBox (pos)) == color) {
				count++;
				pos = field.getPositionByDirectionRect (dir, pos);
			}
			return count;
		}

		/// <summary>
		/// The colour a box matches with, 0 when it cannot match.
		/// </summary>
		private int matchColor (IBox box)
		{
			if (box == null || box.element == null || field.getTile (box).typeTile == TypeTile.HIDE) {
				return 0;
			}
			IElement element = box.element;
			if (element.remove || !element.property.match) {
				return 0;
			}
			return element.color;
		}

		private List<List<IBox>> findRuns ()
		{
			var runs = new List<List<IBox>> ();
			for (int i = 0; i < field.size.i; i++) {
				collectRuns (new PVector2 (i, 0), Direction.DIR_2, runs);
			}
			for (int j = 0; j < field.size.j; j++) {
				collectRuns (new PVector2 (0, j), Direction.DIR_3, runs);
			}
			return runs;
		}

		private void collectRuns (PVector2 start, Direction dir, List<List<IBox>> runs)
		{
			var run = new List<IBox> ();
			for (IBox box = field.getBox (start); box != null; box = field.getBox (field.getPositionByDirectionRect (dir, box.position))) {
				int color = matchColor (box);
				// Example: colours 1,1,1,2,2 keep the run of 1s when the first 2 arrives, then
				// drop the pair of 2s at the end.
				if (run.Count > 0 && (color <= 0 || color != matchColor (run [0]))) {
					if (run.Count >= 3) {
						runs.Add (run);
					}
					run = new List<IBox> ();
				}
				if (color > 0) {
					run.Add (box);
				}
			}
			if (run.Count >= 3) {
				runs.Add (run);
			}
		}

		private MShapeContainer buildShape (List<List<IBox>> runs, List<int> group)
		{
			MShapeContainer shape = new MShapeContainer ();
			shape.mask = new MShapeMask ();
			var boxes = new List<IBox> ();
			List<IBox> hor = null;
			List<IBox> ver = null;
			// Every run has at least three boxes, so run[1] exists; runs of equal length keep the
			// earlier one as longest.
			List<IBox> longest = runs [group [0]];
			foreach (int r in group) {
				List<IBox> run = runs [r];
				bool isHor = run [0].position.i == run [1].position.i;
				if (isHor) { hor = run; } else { ver = run; }
				if (run.Count > longest.Count) {
					longest = run;
				}
				foreach (IBox box in run) {
					if (!boxes.Contains (box)) {
						boxes.Add (box);
					}
				}
			}

			bool longestHor = longest [0].position.i == longest [1].position.i;
			// Five in a line outranks a crossing. Row A,B,C and column C,D,E meet at C, an end of
			// both, giving L; with C in the middle of the column it is T.
			if (longest.Count >= 5) {
				shape.mask.type = longestHor ? TypeMatchMask.MASK_MATCH5_HOR : TypeMatchMask.MASK_MATCH5_VER;
			} else if (hor != null && ver != null) {
				IBox corner = hor.Find (b => ver.Contains (b));
				if (corner != null) {
					bool endHor = corner == hor [0] || corner == hor [hor.Count - 1];
					bool endVer = corner == ver [0] || corner == ver [ver.Count - 1];
					shape.mask.type = endHor && endVer ? TypeMatchMask.MASK_L : TypeMatchMask.MASK_T;
					boxes.Remove (corner);
					boxes.Insert (0, corner);
				} else {
					shape.mask.type = TypeMatchMask.MASK_T;
				}
			} else if (longest.Count == 4) {
				shape.mask.type = longestHor ? TypeMatchMask.MASK_MATCH4_HOR : TypeMatchMask.MASK_MATCH4_VER;
			} else {
				shape.mask.type = TypeMatchMask.MASK_MATCH3;
			}
			shape.elements = boxes.ToArray ();
			return shape;
		}
	}
}
