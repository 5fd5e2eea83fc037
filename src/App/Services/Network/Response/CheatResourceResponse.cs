/*
 * Payload holding a server timestamp and the user model it returns.
 */
using Modules.App.Services.Network.Data;

namespace Modules.App.Services.Network.Response
{
    public class CheatResourceResponse 
    {
        public long timestamp;
        public UserModel user_model;    
    }
}
