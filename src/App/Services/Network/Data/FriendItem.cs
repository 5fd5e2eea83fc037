/*
 * A friend link between two users, with gift and invite timestamps and counts; is_playing_game is
 * an int, not a bool.
 */
namespace Modules.App.Services.Network.Data
{
    public class FriendItem
    {
        public int id;
        public int user_id;
        public int friend_user_id;
        public string friend_lanmeza_id;
        public int is_playing_game;
        public long gift_timestamp;
        public int gift_count;
        public long invite_timestamp;
        public int invite_count;
        public string lanmeza_id;
    }
}
