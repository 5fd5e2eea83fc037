/*
 * A numbered journey holding an array of level descriptions; a plain record with no logic.
 */
using Modules.App.Data.Levels;

namespace Modules.App.Data.Journeys
{
	#region using directives

	#endregion

	public class Journey
	{
		#region fields ****************************************

		public int Number;
		public LevelDescription[] Levels;

		#endregion

		#region propertyes ************************************

		#endregion
	}
}
