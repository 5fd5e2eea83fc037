/*
 * The tables are filled through the add methods and read through the find methods. Combo and
 * match-shape boosters are stored in a ConnectedBoosters instance. Points sit in four
 * dictionaries, keyed by match shape, by the element type of a property taken off, by the power of
 * a booster removing a piece, and by the power of a booster made.
 */
using System.Collections.Generic;
using m3core.v3.cmp;
using m3core.v3.type;

namespace m3core.v3.service
{
	/// <summary>
	/// Scoring and booster tables: which booster a match shape makes, which combo two boosters
	/// make, and the points for shapes, removed pieces, booster cells and made boosters. A missing
	/// entry scores 0 and makes no booster.
	/// </summary>
	public class ServiceConnectorDesigns
	{
		/// <summary>
		/// Combo and tied-booster lookups are delegated here; what they return for an unknown pair
		/// depends on this class.
		/// </summary>
		private ConnectedBoosters connectedBoosters = new ConnectedBoosters ();
		private Dictionary<TypeMatchMask, int> pointsPreMatch = new Dictionary<TypeMatchMask, int> ();
		/// <summary>
		/// Read for match hits and for floor layers, keyed by the property's element type.
		/// </summary>
		private Dictionary<TypeElement, int> pointsPreProperty = new Dictionary<TypeElement, int> ();
		/// <summary>
		/// Points each piece earns when a booster of this power removes it.
		/// </summary>
		private Dictionary<TypePower, int> pointsPreBoosterItem = new Dictionary<TypePower, int> ();
		private Dictionary<TypePower, int> pointsPreBooster = new Dictionary<TypePower, int> ();

		public int scoreFireworkBooster;

		public void addComboBooster (TypePower boosterA, TypePower boosterB, TypePower combo)
		{
			connectedBoosters.addCombo (boosterA, boosterB, combo);
		}

		public TypePower findComboBooster (TypePower boosterA, TypePower boosterB)
		{
			return connectedBoosters.findComboBooster (boosterA, boosterB);
		}

		public void addTiedMatchBoosters (TypeMatchMask typeMatch, TypePower booster)
		{
			connectedBoosters.addTiedBooster (typeMatch, booster);
		}

		public TypePower findTiedMatchBooster (TypeMatchMask typeMatch)
		{
			return connectedBoosters.findTiedBooster (typeMatch);
		}

		public void addPointsPreMatch (TypeMatchMask typeMatch, int points)
		{
			// Indexer assignment: adding the same key again replaces the old points without error.
			pointsPreMatch [typeMatch] = points;
		}

		public int findPointsPreMatch (TypeMatchMask typeMatch)
		{
			return find (pointsPreMatch, typeMatch);
		}

		public void addPointsPreProperty (TypeElement typeElement, int points)
		{
			pointsPreProperty [typeElement] = points;
		}

		public int findPointsPreProperty (TypeElement typeElement)
		{
			return find (pointsPreProperty, typeElement);
		}

		public void addPointsPreBoosterItem (TypePower power, int points)
		{
			pointsPreBoosterItem [power] = points;
		}

		public int findPointsPreBoosterItem (TypePower power)
		{
			return find (pointsPreBoosterItem, power);
		}

		public void addPointsPreBooster (TypePower power, int points)
		{
			pointsPreBooster [power] = points;
		}

		public int findPointsPreBooster (TypePower power)
		{
			return find (pointsPreBooster, power);
		}

		private static int find<K> (Dictionary<K, int> table, K key)
		{
			int points;
			// A key that was never added yields 0.
			return table.TryGetValue (key, out points) ? points : 0;
		}
	}
}
