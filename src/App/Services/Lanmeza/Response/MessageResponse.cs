/*
 * Holds the status code and sequence number returned for a sent message.
 */
namespace Modules.App.Services.Lanmeza.Response
{
	public class MessageResponse
	{
		public int status;
		public int seq;

		public MessageResponse()
		{
		}
	}
}
