/*
 * A user's stored level result with play statistics; unlike most records here, user_id is a
 * string.
 */
namespace Modules.App.Services.Network.Data
{
    public class LevelItem
    {
        public int id;
        public string user_id;
        public int level_id;
        public int stars;
        public int score;
        public int moves;
        public int completion_state;
        public LevelItemStatistics statistics;
    }
}
