/*
 * Mutable per-level play statistics. Level reports zeros for every counter while no LevelResult is
 * attached.
 */
namespace Modules.App.Data.Levels
{
	#region using directives

	#endregion

	public class LevelResult
	{
		#region fields ****************************************

		public int AmountStars;
		public int Scores;
		public int PlayedTimes;
		public int NumberOfWins;
		public int NumberOfWinsWith3Stars;
		public int NumberOfLose;
		public bool IsCompleted;
		public bool IsNewRecord;

		#endregion
	}
}
