/*
 * A gift from one user to another, with a timestamp and the sender's user record.
 */
namespace Modules.App.Services.Network.Data
{
    public class SocialGift
    {
        public int id;
        public int sender_user_id;
        public int receiver_user_id;
        public long timestamp;
        public UserModel sender_user_model;
    }
}
