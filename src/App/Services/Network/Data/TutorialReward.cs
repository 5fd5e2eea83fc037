/*
 * Gold and a power-up granted to a user for one tutorial.
 */
namespace Modules.App.Services.Network.Data
{
    public class TutorialReward
    {
        public int id;
        public int user_id;
        public int tutorial_id;
        public int powerup_id;
        public int powerup_count;
        public int gold;
    }
}
