/*
 * Level Target stored as a row keyed by levelID: the whole target is kept as JSON in config, which
 * GetTarget reads back.
 */
#region using directives

using Newtonsoft.Json;
using SQLite4Unity3d;

#endregion

namespace Modules.App.Services.SQLite.Wrap
{
    public class SqlTarget
    {
        [PrimaryKey]
        public int levelID { get; set; }

        public byte[] data { get; set; }

        public string config { get; set; }

        public int scoreForOneStar;

        public int scoreForTwoStar;

        public int scoreForThreeStar;

        public SqlTarget()
        {
        }

        public m3core.v3.impl.Target GetTarget()
        {
            return JsonConvert.DeserializeObject<m3core.v3.impl.Target>(config);
        }

        /// <summary>
        /// Needs target.stars to hold at least three entries; indexes 0, 1 and 2 become the one-,
        /// two- and three-star scores, and a shorter array throws.
        /// </summary>
        public SqlTarget(int levelId, m3core.v3.impl.Target target)
        {
            levelID = levelId;
            scoreForOneStar = target.stars[0].numberPoints;
            scoreForTwoStar = target.stars[1].numberPoints;
            scoreForThreeStar = target.stars[2].numberPoints;
            config = JsonConvert.SerializeObject(target);
        }
    }
}
