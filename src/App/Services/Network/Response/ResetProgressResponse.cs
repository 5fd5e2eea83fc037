/*
 * Payload returning a timestamp and a GameState, with no separate user model.
 */
using Modules.App.Services.Network.Data;

namespace Modules.App.Services.Network.Response
{
    public class ResetProgressResponse 
    {
        public long timestamp;
        public GameState gamestate;
    }
}
