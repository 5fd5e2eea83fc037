/*
 * Base tutorial level record: id, number, category and type enums, and a Reward.
 * TutorialPowerupLevel extends it with power-up data.
 */
using System;
using Modules.App.Data.Powerups;
using Modules.App.Data.Rewards;

namespace Modules.App.Data.Tutorial
{
	#region using directives

	#endregion

	public class TutorialLevel
	{
		#region fields ****************************************

		public int Id;
		public int Number;
		public TutorialCategoryType CategoryType;
		public TutorialLevelType Type;
		public Reward Reward;

		#endregion

		#region propertyes ************************************

		#endregion
	}
}
