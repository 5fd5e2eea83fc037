/*
 * The server's user record: an auth key and login identifiers for several platforms, gold, and
 * lives with their timestamp. It also holds social experience, level and sublevel, plus counters
 * of purchases and of logins by kind.
 */
namespace Modules.App.Services.Network.Data
{
    public class UserModel
    {
        public int id;
        public string auth_key;
        public string android_id;
        public string game_center_id;
        public string facebook_id;
        public string lanmeza_id;
        public string split_id;
        public long last_login_timestamp;
        public long lives_timestamp;
        public int gold;
        public int lives;
        public int social_exp;
        public int social_sublevel;
        public int social_level;
        public int inapps_count;
        public int login_guest_count;
        public int login_lanmeza_count;
    }
}
