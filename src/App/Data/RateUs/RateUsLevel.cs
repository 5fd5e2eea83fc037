/*
 * Wraps a single level Number; a plain record with no behaviour.
 */
namespace Modules.App.Data.RateUs
{
	#region using directives

	#endregion

	public class RateUsLevel
	{
		#region fields ****************************************

		public int Number;

		#endregion

		#region propertyes ************************************

		#endregion
	}
}
