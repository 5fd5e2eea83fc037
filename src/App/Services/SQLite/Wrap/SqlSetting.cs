/*
 * Settings row keyed by id, holding sound-effect and music on/off flags and a float camera
 * setting.
 */
using SQLite4Unity3d;

namespace Modules.App.Services.SQLite.Wrap
{
    public class SqlSetting
    {
        [PrimaryKey]
        public int id { get; set; }

        public bool sfxSettings { get; set; }
        public bool musicSettings { get; set; }
        public float cameraSettings { get; set; }
    }
}
