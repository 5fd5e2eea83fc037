/*
 * Payload with a server timestamp and a country code string.
 */
namespace Modules.App.Services.Network.Response
{
    public class GeoResponse 
    {
        public long timestamp;
        public string country_code;
    }
}
