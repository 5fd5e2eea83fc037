/*
 * Defines the integer status codes that service calls report, and turns any code into a readable
 * name for logging. The codes fall into three bands: negative values set on the client side, 0 to
 * 15 returned by the service, and HTTP-style values for REST calls. GetErrorNameByCode is the only
 * behaviour; the constructor does nothing.
 */
using UnityEngine;

namespace Modules.App.Services.Lanmeza
{
	public class LanmezaResponseStatus
	{

		/// <summary>
		/// Client-side outcomes are negative, which keeps them apart from the non-negative service
		/// codes.
		/// </summary>
		public const int Exception           = -2;
		public const int NotInsterConnection = -1;


		/// <summary>
		/// Service result codes: 0 is success and 1 to 15 each name a failure.
		/// </summary>
		public const int Success            = 0;
		public const int InternalFailure    = 1;
		public const int BadAppid           = 2;
		public const int NotPermitted       = 3;
		public const int NotRegistered      = 4;
		public const int NotAuthenticated   = 5;
		public const int ReceiverNotReg     = 6;
		public const int InvalidData        = 7;
		public const int InvalidMessageType = 8;
		public const int InvalidDestination = 9;
		public const int NoSuitableDevice   = 10;

		public const int AppsApiBadParameters     = 11;
		public const int AppsApiAppBlocked        = 12;
		public const int AppsApiTimeOut           = 13;
		public const int AppsApiMessageTypeBlocked= 14;
		public const int AppsApiInvelidIdentifier = 15;

		/// <summary>
		/// REST-level codes: 200, 400 and 404 carry their HTTP meaning, while -200 marks a REST
		/// call sent with no post data.
		/// </summary>
		public const int RestStatusNoPostData = -200;
		public const int RequestSuccesful     = 200;
		public const int BadRequest           = 400;
		public const int NotFount			  = 404;

		public LanmezaResponseStatus()
		{
		}


		/// <summary>
		/// The switch uses literals for the service codes and the constants for the REST codes, so
		/// the literal cases must be kept in step with the constants above by hand.
		/// </summary>
		public static string GetErrorNameByCode(int code)
		{

			switch (code)
			{

				case -2                             : return "EXCEPTION";
				case -1                             : return "NOT INTERNET CONNECTION";
				case 0                              : return "SUCCESS";
				case 1                              : return "INTERNAL_FAILURE";
				case 2                              : return "BAD_APPID";
				case 3                              : return "NOT_PERMITTED";
				case 4                              : return "NOT_REGISTERED";
				case 5                              : return "NOT_AUTHENTICATED";
				case 6                              : return "RECEIVER_NOT_REG" ;
				case 7                              : return "INVALID_DATA" ;
				case 8                              : return "INVALID_MESSAGE_TYPE" ;
				case 9                              : return "INVALID_DESTINATION";
				case 10                             : return "NO_SUITABLE_DEVICE";
				case 11                             : return "APPS_API_BAD_PARAMETERS";
				case 12                             : return "APPS_API_APP_BLOCKED";
				case 13                             : return "APPS_API_TIMEOUT";
				case 14                             : return "APPS_API_MESSAGE_TYPE_BLOCKED";
				case 15                             : return "APPS_API_INVALID_IDENTIFIER";
				case RestStatusNoPostData           : return "REST_STATUS_NO_POST_DATA";
				case RequestSuccesful               : return "REQUEST_SUCCESSFUL";
				case BadRequest                     : return "Bad Request\t";
				case NotFount                       : return "NOT FOUND";

			}
			// Any code not listed falls through to its decimal text; for example, 500 gives "500".
			return code + string.Empty;
		}

	}
}
