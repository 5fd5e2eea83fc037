/*
 * Payload returning a timestamp, an auth key string and a full GameState.
 */
using Modules.App.Services.Network.Data;

namespace Modules.App.Services.Network.Response
{
    public class LoginResponse 
    {
        public long timestamp;
        public string auth_key;
        public GameState gamestate;
    }
}
