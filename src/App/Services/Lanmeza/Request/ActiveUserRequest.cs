/*
 * Carries the token, user id and app id for an active-user query.
 */
using UnityEngine;

namespace Modules.App.Services.Lanmeza.Request
{
	public class ActiveUserRequest
	{
		public string token;

		public string user_id;

		public int app_id; 



	}
}
