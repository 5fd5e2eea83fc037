using System;
using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.cmp;
using m3core.v3.game.api;

namespace m3core.v3.service
{
	/// <summary>
	/// Rearranges the pieces that can be shuffled until the field has no match and at least one
	/// possible move.
	/// </summary>
	public class ServiceShufflingField
	{
		private const int TRIES_PER_ATTEMPT = 20;

		public IField field;
		public ServiceSearchMatches sSearchMatches;
		public Random random;

		/// <summary>
		/// Makes up to attempts × 20 random arrangements. Returns each moved piece as it was and
		/// where it went, or null (with the field as it was) when no arrangement works.
		/// </summary>
		public List<ShuffleUnit> shuffleFieldWithInfo (int attempts)
		{
			var boxes = new List<IBox> ();
			var elements = new List<IElement> ();
			foreach (IBox box in field.boxes) {
				if (box.element != null && box.element.property.shuffling && sSearchMatches.isSwappable (box)) {
					boxes.Add (box);
					elements.Add (box.element);
				}
			}
			var before = new Dictionary<IElement, GElement> ();
			foreach (IElement element in elements) {
				before.Add (element, GElement.convertToGObject (element));
			}

			for (int t = 0; t < attempts * TRIES_PER_ATTEMPT; t++) {
				var order = new List<IElement> (elements);
				for (int k = order.Count - 1; k > 0; k--) {
					int r = random.Next (k + 1);
					IElement tmp = order [k];
					order [k] = order [r];
					order [r] = tmp;
				}
				for (int k = 0; k < boxes.Count; k++) {
					boxes [k].element = order [k];
				}
				if (sSearchMatches.findMatches ().Count == 0 && sSearchMatches.findPossibleSteps ().Count > 0) {
					var result = new List<ShuffleUnit> ();
					foreach (IElement element in order) {
						ShuffleUnit unit = new ShuffleUnit ();
						unit.gElementA = before [element];
						unit.finishPos = element.parent.position.Clone ();
						result.Add (unit);
					}
					return result;
				}
			}
			for (int k = 0; k < boxes.Count; k++) {
				boxes [k].element = elements [k];
			}
			return null;
		}
	}
}
