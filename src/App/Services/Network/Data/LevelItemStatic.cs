/*
 * A level's location, its condition level id and its tutorial.
 */
namespace Modules.App.Services.Network.Data
{
    public class LevelItemStatic
    {
        public int id;
        public int location_id;
        public int condition_level_id;
        public TutorialItemStatic tutorial;
    }
}
