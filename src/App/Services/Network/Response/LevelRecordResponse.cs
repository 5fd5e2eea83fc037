/*
 * Payload with a timestamp, the user model and an array of level items.
 */
using Modules.App.Services.Network.Data;

namespace Modules.App.Services.Network.Response
{
    public class LevelRecordResponse 
    {
        public long timestamp;
        public UserModel user_model;
        public LevelItem[] user_level;
    }
}
