/*
 * Tutorial level that adds a PowerUpType and a FreeAmount to the fields inherited from
 * TutorialLevel.
 */
using Modules.App.Data.Powerups;

namespace Modules.App.Data.Tutorial
{
	#region using directives

	#endregion

	public class TutorialPowerupLevel : TutorialLevel
	{
		#region fields ****************************************

		public PowerUpType PowerUpType;
		public int FreeAmount;

		#endregion

		#region propertyes ************************************

		#endregion
	}
}
