/*
 * LevelScore orders entries for a score table: higher NumberScore first, ties broken by
 * Friend.Name, and null entries placed before any score.
 */
using System;
using Modules.App.Data.Users;

namespace Modules.App.Data.Levels
{
	#region using directives

	#endregion

	public class LevelScore : IComparable<LevelScore> {

		#region fields ****************************************

		public int NumberScore;
		public Friend Friend;

		#endregion

		#region propertyes *************************************

		#endregion

		#region IComparable<LevelScore> implementation

		public int CompareTo (LevelScore other)
		{
			int result = 1;
			if (other == null) {
				return result;
			}

			// Comparing other against this reverses the order: for 500 against 300 it returns -1,
			// so 500 sorts first.
			result = other.NumberScore.CompareTo (NumberScore);
			if (result == 0) {
				result = Friend.Name.CompareTo (other.Friend.Name);
			}

			return result;
		}

		#endregion
	}
}
