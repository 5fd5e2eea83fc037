/*
 * Holds a single tip Key string; a plain record with no behaviour.
 */
namespace Modules.App.Data.Tips
{
	#region using directives

	#endregion

	public class Tip
	{
		#region fields ****************************************

		public string Key;

		#endregion

		#region propertyes ************************************

		#endregion
	}
}
