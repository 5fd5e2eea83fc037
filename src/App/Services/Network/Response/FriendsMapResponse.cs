/*
 * Payload with a timestamp, the user model, and two FriendProgress arrays, one for friends and one
 * for levels.
 */
using Modules.App.Services.Network.Data;

namespace Modules.App.Services.Network.Response
{
    public class FriendsMapResponse
    {
        public long timestamp;
        public UserModel user_model;
        public FriendProgress[] friends_progress;
        public FriendProgress[] level_progress;
    }
}
