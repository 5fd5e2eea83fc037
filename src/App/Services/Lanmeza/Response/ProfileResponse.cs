/*
 * Holds a user's profile fields and the status code of the call.
 */
namespace Modules.App.Services.Lanmeza.Response
{ 	
	public class ProfileResponse
	{
		public int status;
		public string Photo;
		public string Name;
		public string Id;

		public ProfileResponse()
		{
		}

	}
}
