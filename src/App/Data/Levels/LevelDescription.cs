/*
 * Static part of a level, its Number and ConfigNumber; Level reads and writes both through its own
 * properties.
 */
namespace Modules.App.Data.Levels
{
	#region using directives

	#endregion

	public class LevelDescription
	{
		#region fields ****************************************

		public int Number;
		public int ConfigNumber;

		#endregion

		#region propertyes ************************************

		#endregion

		#region public methods ********************************

		#endregion
	}
}
