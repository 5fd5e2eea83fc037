/*
 * Payload with a timestamp, the user model and an array of social gifts.
 */
using Modules.App.Services.Network.Data;

namespace Modules.App.Services.Network.Response
{
    public class SocialGiftsResponse 
    {
        public long timestamp;
        public UserModel user_model;
        public SocialGift[] social_gifts;
    }
}
