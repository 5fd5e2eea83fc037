/*
 * Per-level row keyed by levelId, holding hightScore, amountStarts and integer counters for plays,
 * wins, three-star wins and losses.
 */
using SQLite4Unity3d;

namespace Modules.App.Services.SQLite.Wrap
{
    public class SqlLevel
    {
        [PrimaryKey]
        public int levelId { get; set; }

        public int hightScore { get; set; }
        public int amountStarts { get; set; }
        public int playedTimes { get; set; }
        public int numberOfWins { get; set; }
        public int numberOfWinsWith3Stars { get; set; }
        public int numberOfLose { get; set; }
    }
}
