/*
 * A named, numbered location holding its levels.
 */
namespace Modules.App.Services.Network.Data
{
    public class JourneyStatic
    {
        public int id;
        public string name;
        public LevelItemStatic[] levels;
    }
}
