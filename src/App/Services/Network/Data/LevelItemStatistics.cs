/*
 * Counts of plays, wins, losses and three-star results for one level.
 */
namespace Modules.App.Services.Network.Data
{
    public class LevelItemStatistics
    {
        public int total_count;
        public int win_count;
        public int lose_count;
        public int three_stars_count;
    }
}
