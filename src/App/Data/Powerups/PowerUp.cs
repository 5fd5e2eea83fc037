/*
 * Per-type power-up state: Amount, FreeAmount, a MaxAmount value and an IsAllowed flag. No limits
 * are enforced here.
 */
using System;

namespace Modules.App.Data.Powerups
{
	#region using directives

	#endregion

	public class PowerUp
	{
		#region fields ****************************************

		public PowerUpType Type;
		public int Amount;
		public int FreeAmount;
		public bool IsAllowed;
		public int MaxAmount;

		#endregion

		#region propertyes ************************************

		#endregion
	}
}
