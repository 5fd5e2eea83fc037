/*
 * Groups social items by level number in a dictionary and looks up one level's list.
 */
using System.Collections.Generic;

namespace Modules.App.Data.Socials
{
	#region using directives

	#endregion

	public class SocialLevels {

		public Dictionary<int, List<SocialItem>> Levels;		

		public SocialLevels() {
			this.Levels = new Dictionary<int, List<SocialItem>> ();
		}

		/// <summary>
		/// Returns the stored list itself, not a copy, or null for an unknown level number.
		/// </summary>
		public List<SocialItem> GetLevel(int numberLevel) {
			if (this.Levels.ContainsKey (numberLevel)) {
				return this.Levels [numberLevel];
			}

			return null;
		}
	}
}
