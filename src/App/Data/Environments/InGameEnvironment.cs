/*
 * Plain data record for one numbered in-game environment: header and footer sprite names, plus two
 * color values kept as strings.
 */
namespace Modules.App.Data.Environments
{
	#region using directives

	#endregion

	public class InGameEnvironment
	{
		#region fields ****************************************

		public int Number;
		public string FooterSprite;
		public string HeaderSprite;
		public string CatTintColor;
		public string CatRimColor;

		#endregion

		#region propertyes ************************************

		#endregion
	}
}
