/*
 * Row that stores a GameHistory as JSON and copies its levelId and seedId into separate columns.
 */
using m3core.v3.game;
using Newtonsoft.Json;
using SQLite4Unity3d;

namespace Modules.App.Services.SQLite.Wrap
{
    public class SqGameHistory
    {
        /// <summary>
        /// Parameterless constructor that SQLite-net needs, since its generic reads require new().
        /// </summary>
        public SqGameHistory()
        {
        }
        
        public SqGameHistory(GameHistory history)
        {
            levelId = history.levelId;
            seedId = history.seedId;
            this.history = JsonConvert.SerializeObject(history);
        }

        /// <summary>
        /// The key is auto-increment, so each saved history becomes a new row instead of replacing
        /// one per level.
        /// </summary>
        [PrimaryKey, AutoIncrement] public int id { get; set; }

        public int levelId { get; set; }
        public int seedId { get; set; }
        public string history { get; set; }

        public GameHistory deserializeHistory()
        {
            return JsonConvert.DeserializeObject<GameHistory>(history);
        }
    }
}
