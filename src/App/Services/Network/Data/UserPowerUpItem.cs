/*
 * How many of one power-up a user holds.
 */
namespace Modules.App.Services.Network.Data
{
    public class UserPowerUpItem
    {
        public int id;
        public int user_id;
        public int powerup_id;
        public int count;
    }
}
