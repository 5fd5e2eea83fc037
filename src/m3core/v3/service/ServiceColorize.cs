using System;
using System.Collections.Generic;

namespace m3core.v3.service
{
	/// <summary>
	/// Colour source for new jewels. Of two random colours it gives the one matched less often, so
	/// the colours the player keeps matching come back a little less.
	/// </summary>
	public class ServiceColorize
	{
		private readonly Random random;
		private readonly int numberColors;
		private readonly Dictionary<int, int> involved = new Dictionary<int, int> ();

		public ServiceColorize (int numberColors, Random random)
		{
			this.numberColors = numberColors;
			this.random = random;
		}

		/// <summary>
		/// Counts a matched view colour.
		/// </summary>
		public void activateInvolvedColor (int color)
		{
			int count;
			involved.TryGetValue (PaletteConfig.covertColorWithoutIndent (color), out count);
			involved [PaletteConfig.covertColorWithoutIndent (color)] = count + 1;
		}

		public int nextColor ()
		{
			int a = random.Next (1, numberColors + 1);
			int b = random.Next (1, numberColors + 1);
			return countInvolved (b) < countInvolved (a) ? b : a;
		}

		private int countInvolved (int color)
		{
			int count;
			involved.TryGetValue (color, out count);
			return count;
		}
	}
}
