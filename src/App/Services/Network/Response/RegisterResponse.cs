/*
 * Payload with an integer user id and a timestamp.
 */
namespace Modules.App.Services.Network.Response
{
    public class RegisterResponse
    {
        public int user_id;
        public long timestamp;
    }
}
