/*
 * Rows get an auto-incremented id, so the same rewardId can be stored any number of times.
 */
using SQLite4Unity3d;

namespace Modules.App.Services.SQLite.Wrap
{
    public class SqlReward
    {
        [AutoIncrement]
        [PrimaryKey]
        public int id { get; set; }

        public int rewardId { get; set; }
    }
}
