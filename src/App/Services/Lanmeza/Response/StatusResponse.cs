/*
 * Holds only the status code that a call returns.
 */
namespace Modules.App.Services.Lanmeza.Response
{
	public class StatusResponse
	{
		public int status;

		public StatusResponse()
		{
		}
	}
}
