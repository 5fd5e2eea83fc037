/*
 * Holds request strings for the service: an auth link format whose {0}, {1} and {2} take app id,
 * scope and identifier, endpoint names, and a photo-download path taking an object id.
 */
using UnityEngine;

namespace Modules.App.Services.Lanmeza
{
	public class LanmezaRequest
	{
		public LanmezaRequest()
		{
		}

		public static string LanmezaConnect          = "lanmeza://auth/?app-id={0}&scope={1}&identifier={2}";

		public static string CurrentlyPlayingStatus     = "on_active_user";

		public static string GetUserProfile     = "get_profile";

		public static string GetFriendList      = "get_contacts";

		public static string ShareHostDownloadPhoto = "photo_download?object_id={0}&filetype=jpg";

		public static string SendingMessages     = "send_message";
	}
}
