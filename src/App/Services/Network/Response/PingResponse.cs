/*
 * Payload carrying only a server timestamp, with no other fields.
 */
namespace Modules.App.Services.Network.Response
{
    public class PingResponse 
    {
        public long timestamp;
    }
}
