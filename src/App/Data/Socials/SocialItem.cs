/*
 * Plain record for one social entry: an Id, a SubLevel and an Exp value; SocialLevels groups these
 * by level.
 */
namespace Modules.App.Data.Socials
{
	#region using directives

	#endregion

	public class SocialItem
	{
		#region fields ****************************************

		public int Id;
		public int SubLevel;
		public int Exp;

		#endregion

		#region propertyes ************************************

		#endregion
	}
}
