/*
 * Payload returning a timestamp, the user model and the user's power-up items.
 */
using Modules.App.Services.Network.Data;

namespace Modules.App.Services.Network.Response
{
    public class PowerUpDataResponse
    {
        public long timestamp;
        public UserModel user_model;
        public UserPowerUpItem[] user_powerups;
    }
}
