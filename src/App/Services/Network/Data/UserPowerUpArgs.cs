/*
 * A user id paired with a power-up id and count.
 */
namespace Modules.App.Services.Network.Data
{
	public class UserPowerUpArgs {

        public int UserId;
        public int Id;
        public int Count;
		
	}
}
