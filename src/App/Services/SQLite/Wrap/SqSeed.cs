/*
 * Stores a SeedConfig as a row: the constructors copy its id and typeSID into columns and keep the
 * whole config as a JSON string, which deserialize turns back into a SeedConfig.
 */
#region using directives
using Newtonsoft.Json;
using SQLite4Unity3d;
using m3core.v3.impl;

#endregion

namespace Modules.App.Services.SQLite.Wrap
{
    public class SqSeed
    {
        public int type;

        [PrimaryKey]
        public int id { get; set; }

        public int levelId;
        public string config;

        public byte[] data { get; set; }

        /// <summary>
        /// Parameterless constructor lets the SQLite library create instances when reading rows.
        /// </summary>
        public SqSeed()
        {
            
        }

        /// <summary>
        /// levelId stays 0 with this overload.
        /// </summary>
        public SqSeed(SeedConfig config)
        {
            id = config.id;
            type = (int) config.typeSID;
            this.config = JsonConvert.SerializeObject(config);
        }

        public SqSeed(int levelId, SeedConfig config)
        {
            id = config.id;
            this.levelId = levelId;
            type = (int) config.typeSID;
            this.config = JsonConvert.SerializeObject(config);
        }

        public SeedConfig deserialize()
        {
            return JsonConvert.DeserializeObject<SeedConfig>(config);
        }
    }
}
