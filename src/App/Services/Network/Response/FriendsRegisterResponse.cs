/*
 * Payload returning a timestamp, the user model and the user's friend list.
 */
using Modules.App.Services.Network.Data;

namespace Modules.App.Services.Network.Response
{
    public class FriendsRegisterResponse 
    {
        public long timestamp;
        public UserModel user_model;
        public FriendItem[] user_friends;

    }
}
