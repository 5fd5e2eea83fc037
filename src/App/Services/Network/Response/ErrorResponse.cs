/*
 * Error payload with a numeric id, a status text and a description.
 */
namespace Modules.App.Services.Network.Response
{
    public class ErrorResponse
    {
        public int id;
        public string status;
        public string description;
    }
}
