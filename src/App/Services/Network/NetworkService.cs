/*
 * Sends game commands to one server endpoint as POST forms and passes the parsed JSON replies back
 * through callbacks. Each public command builds a WWWForm with a cmd_id and one of two keys, then
 * starts the SendRequest coroutine. The greeting, login, register and geo commands send the
 * configured security key; the rest send the session auth key. SendRequest checks reachability and
 * waits for the WWW request. It turns transport errors and bodies containing "status":"error" into
 * integer codes for onFail, and otherwise hands the raw text to a lambda that deserializes it.
 * Initialize must run before any command, and the auth key only becomes real after a login reply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Modules.App.Data.Resources;
using Modules.App.Extensions;
using Modules.App.Services.Base;
using Modules.App.Services.Network.Data;
using Modules.App.Services.Network.Response;
using Modules.App.Services.SQLite.Wrap;
using Modules.App.Data.Settings.Configuration.Server;
using Common.Utils;
using Newtonsoft.Json;
using UnityEngine;
using System.Net;
using System.Net.Sockets;

namespace Modules.App.Services.Network {
	public class NetworkService : MonoServiceBase {
		/// <summary>
		/// Placeholder auth key used until a login reply replaces it. HasAuthkey compares against
		/// it, and any auth_key command sent before login carries this value.
		/// </summary>
		const string DefaultAuthKey = "empty";
		/// <summary>
		/// Set only by Initialize. Every request reads RequestURL from it, and many read
		/// SecurityKey, so calling a command first throws a NullReferenceException on this null
		/// field.
		/// </summary>
		ServerConfiguration _serverConfiguration;
		/// <summary>
		/// Session key written by Initialize and by the success lambdas of the four login methods.
		/// Auth commands read it, and MaskKeys hides it in logs.
		/// </summary>
		string _authKey;
		/// <summary>
		/// Filled lazily by CheckLocalIPAddress the first time LocalIPAdress is read; it stays null
		/// until then.
		/// </summary>
		string _ipAddress;

		/// <summary>
		/// Reads through the configuration, so it throws if Initialize has not run.
		/// </summary>
		public string RequestURL { get { return _serverConfiguration.RequestURL; } }

		void DebugLog(string log) {
			DebugUtils.Log(log, DebugGroup.Server);
		}

		/// <summary>
		/// Calling this again also resets the auth key to the placeholder, so authorized commands
		/// need a new login afterwards.
		/// </summary>
		public void Initialize(ServerConfiguration serverConfiguration) {
			this._serverConfiguration = serverConfiguration;
			this._authKey = DefaultAuthKey;
		}

		/// <summary>
		/// The success callback takes no data: the reply body is only logged, while a server error
		/// still reaches onFail through SendRequest.
		/// </summary>
		public void GreetingServer(SqlDescription desc, Action onCompleted, Action<int> onFail = null) {
			// A zero static version fails at once with code 103 and no request is sent; onFail
			// runs before this method returns.
			if (desc.StaticVersion == 0) {
				if (onFail!=null)	onFail(103);
				return;
			}

			WWWForm form = new WWWForm();
			form.AddField("cmd_id", "hi");
			form.AddField("cmd_index", 1);
			form.AddField("client_version", 1);
			form.AddField("static_version", desc.StaticVersion);
			form.AddField("locale_version", 1);
			form.AddField("security_key", _serverConfiguration.SecurityKey);

			DebugLog("SEND : GreetingServer\n");

			// onFail is passed straight through, so the caller gets the reachability code, the
			// transport-error code or the server's error id unchanged.
			StartCoroutine(SendRequest(form, (response) => {
				DebugLog("GreetingServer \n " + response);
				if (onCompleted!=null) onCompleted();
			}, onFail));
		}

		public void DownloadStatic(Action<NetworkStaticData> onCompleted, Action<int> onFail) {
			// Milliseconds from the local clock: ticks divided by TicksPerMillisecond (10000), so
			// 25,000,000 ticks give 2500. Appending it makes each call request a different URL.
			Int64 time = System.DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
			// This GET goes through DownloadStatisProcessing, not SendRequest, so there is no
			// reachability check and no "status":"error" scan; only a transport error reaches
			// onFail.
			string url = _serverConfiguration.RequestURL + "/bin/static.json?current_timestamp=" + time;
			DebugLog("Download Static " + url + "\n");
			StartCoroutine(DownloadStatisProcessing(url, (config) => {
				DebugLog(config+"\n\n");
				// No try/catch surrounds the deserialization, so text that is not valid JSON
				// throws out of the coroutine and neither callback runs.
				var data = JsonConvert.DeserializeObject<NetworkStaticData>(config);
				if (onCompleted!=null) onCompleted(data);
			}, onFail));
		}

		/// <summary>
		/// True only after a login reply stored a key other than the placeholder. Before Initialize
		/// the field is null and this call throws.
		/// </summary>
		public bool HasAuthkey() {
			return !_authKey.Equals(DefaultAuthKey);
		}

		public void Login(bool is_admin, int userId, Action<LoginResponse> onCompleted, Action onFail = null) {
			// A zero userId fails at once with no request. The same guard appears in each login
			// variant below.
			if (userId == 0) {
				if (onFail!=null)	onFail();
				return;
			}

			WWWForm form = new WWWForm();
			form.AddField("cmd_id", "login");
			form.AddField("security_key", _serverConfiguration.SecurityKey); 
			form.AddField("user_id", userId);

			// The error lambda drops the integer code because this onFail takes no arguments, so
			// callers cannot tell a lost connection from a server rejection.
			StartCoroutine(SendRequest(form, (response) => {
				DebugLog("login \n" + response + "\n\n");
				var data = JsonConvert.DeserializeObject<LoginResponse>(response);
				// The key is stored before onCompleted runs, so the caller's callback can already
				// issue authorized commands.
				_authKey = data.auth_key;
				
				if (onCompleted!=null) onCompleted(data);
			}, (errorCode) => {
				if (onFail!=null) onFail();
			}));
		}

		/// <summary>
		/// The same flow as Login, with android_id added. The iOS and Lanmeza variants below differ
		/// only in the id field they send.
		/// </summary>
		public void LoginAndroid(bool is_admin, int userId, string androidId, Action<LoginResponse> onCompleted, Action onFail = null) {
			if (userId == 0) {
				if (onFail!=null)	onFail();
				return;
			}

			WWWForm form = new WWWForm();
			form.AddField("cmd_id", "login_android");
			form.AddField("security_key", _serverConfiguration.SecurityKey);
			form.AddField("android_id", androidId);
			form.AddField("user_id", userId);

			StartCoroutine(SendRequest(form, (response) => {
				DebugLog("login android \n" + response + "\n\n");
				var data = JsonConvert.DeserializeObject<LoginResponse>(response);
				_authKey = data.auth_key;
				
				if (onCompleted!=null) onCompleted(data);
			}, (errorCode) => {
				if (onFail!=null) onFail();
			}));
		}

		/// <summary>
		/// Same flow as LoginAndroid, sending game_center_id; cmd_id is login_ios.
		/// </summary>
		public void LoginIos(bool is_admin, int userId, string gameCenterId, Action<LoginResponse> onCompleted, Action onFail = null) {
			if (userId == 0) {
				if (onFail!=null)	onFail();
				return;
			}

			WWWForm form = new WWWForm();
			form.AddField("cmd_id", "login_ios");
			form.AddField("security_key", _serverConfiguration.SecurityKey);
			form.AddField("game_center_id", gameCenterId);
			form.AddField("user_id", userId);

			StartCoroutine(SendRequest(form, (response) => {
				DebugLog("login ios \n" + response + "\n\n");
				var data = JsonConvert.DeserializeObject<LoginResponse>(response);
				_authKey = data.auth_key;
				
				if (onCompleted!=null) onCompleted(data);
			}, (errorCode) => {
				if (onFail!=null) onFail();
			}));
		}

		/// <summary>
		/// Same flow again, sending lanmeza_id with cmd_id login_lanmeza.
		/// </summary>
		public void LoginLanmeza(bool is_admin, int userId, string lanmezaId, Action<LoginResponse> onCompleted, Action onFail = null) {
			if (userId == 0) {
				if (onFail!=null)	onFail();
				return;
			}

			WWWForm form = new WWWForm();
			form.AddField("cmd_id", "login_lanmeza");
			form.AddField("security_key", _serverConfiguration.SecurityKey);
			form.AddField("lanmeza_id", lanmezaId);
			form.AddField("user_id", userId);

			StartCoroutine(SendRequest(form, (response) => {
				DebugLog("login lanmeza \n" + response + "\n\n");
				var data = JsonConvert.DeserializeObject<LoginResponse>(response);
				_authKey = data.auth_key;
				
				if (onCompleted!=null) onCompleted(data);
			}, (errorCode) => {
				if (onFail!=null) onFail();
			}));
		}

		/// <summary>
		/// Registration uses the security key and never touches _authKey. A caller wanting
		/// authorized commands still has to log in after it succeeds.
		/// </summary>
		public void Register(string hwid, Action<RegisterResponse> onCompleted, Action onFail) {
			WWWForm form = new WWWForm();
			form.AddField("cmd_id", "register");
			form.AddField("security_key", _serverConfiguration.SecurityKey); 
			form.AddField("hwid", hwid);

			StartCoroutine(SendRequest(form, (response) => {
				DebugLog("register \n" + response + "\n\n");
				var data = JsonConvert.DeserializeObject<RegisterResponse>(response);
				if (onCompleted!=null) onCompleted(data);
			}, (errorCode) => {
				if (onFail!=null) onFail();
			}));
		}

		/// <summary>
		/// Unlike the login methods, the register variants have no zero-userId guard, so user_id 0
		/// is sent as is.
		/// </summary>
		public void RegisterAndroid(int userId, string hwid, string androidId, Action<RegisterResponse> onCompleted, Action onFail) {
			WWWForm form = new WWWForm();
			form.AddField("cmd_id", "register_android");
			form.AddField("android_id", androidId);
			form.AddField("security_key", _serverConfiguration.SecurityKey); 
			form.AddField("hwid", hwid);
			form.AddField("user_id", userId);

			StartCoroutine(SendRequest(form, (response) => {
				DebugLog("register android \n" + response + "\n\n");
				var data = JsonConvert.DeserializeObject<RegisterResponse>(response);
				
				if (onCompleted!=null) onCompleted(data);
			}, (errorCode) => {
				if (onFail!=null) onFail();
			}));
		}

		public void RegisterIos(int userId, string hwid, string gameCenterId, Action<RegisterResponse> onCompleted, Action onFail) {
			WWWForm form = new WWWForm();
			form.AddField("cmd_id", "register_ios");
			form.AddField("game_center_id", gameCenterId);
			form.AddField("security_key", _serverConfiguration.SecurityKey); 
			form.AddField("hwid", hwid);
			form.AddField("user_id", userId);

			StartCoroutine(SendRequest(form, (response) => {
				DebugLog("register ios \n" + response + "\n\n");
				var data = JsonConvert.DeserializeObject<RegisterResponse>(response);
				
				if (onCompleted!=null) onCompleted(data);
			}, (errorCode) => {
				if (onFail!=null) onFail();
			}));
		}

		/// <summary>
		/// The only register variant whose onFail takes the error code; it is forwarded untouched
		/// rather than wrapped in a parameterless lambda.
		/// </summary>
		public void RegisterLanmeza(int userId, string hwid, string lanmezaId, Action<RegisterResponse> onCompleted, Action<int> onFail) {
			WWWForm form = new WWWForm();
			form.AddField("cmd_id", "register_lanmeza");
			form.AddField("lanmeza_id", lanmezaId);
			form.AddField("security_key", _serverConfiguration.SecurityKey); 
			form.AddField("hwid", hwid);
			form.AddField("user_id", userId);

			DebugLog("RegisterLanmeza " + userId);

			StartCoroutine(SendRequest(form, (response) => {
				DebugLog("register lanmeza \n" + response + "\n\n");
				var data = JsonConvert.DeserializeObject<RegisterResponse>(response);
				
				if (onCompleted!=null) onCompleted(data);
			}, onFail));
		}

		/// <summary>
		/// From here on, commands send the session auth key instead of the security key, so they
		/// depend on an earlier login.
		/// </summary>
		public void InappAndroid(InAppArgs args, Action<InAppResponse> onCompleted, Action<int> onFail) {
			DebugLog("InappAndroid ");

			WWWForm form = new WWWForm();
			form.AddField("cmd_id", "inapp_android");
			form.AddField("user_id", args.userId);
			form.AddField("auth_key", _authKey);
			form.AddField("signed_data", args.signedData);
			form.AddField("receipt", args.receipt);
			form.AddField("is_test_inapp", args.IsTestInApp);

			// These per-field logs write auth_key as *** but print signed_data and receipt in
			// full.
			DebugLog("Request inapp_android\n");
			DebugLog("user_id " + args.userId + "\n");
			DebugLog("auth_key ***\n");
			DebugLog("signed_data " + args.signedData + "\n");
			DebugLog("receipt " + args.receipt + "\n");
			DebugLog("is_test_inapp " + args.IsTestInApp + "\n");

			StartCoroutine(SendRequest(form, (response) => {
				DebugLog("InappAndroid : \n[" + response + "]");
				var data = JsonConvert.DeserializeObject<InAppResponse>(response);
				if (onCompleted!=null) onCompleted(data);
			}, onFail));
		}

		/// <summary>
		/// Same as InappAndroid without the signed_data field.
		/// </summary>
		public void InappIos(InAppArgs args, Action<InAppResponse> onCompleted, Action<int> onFail) {
			WWWForm form = new WWWForm();
			form.AddField("cmd_id", "inapp_ios");
			form.AddField("user_id", args.userId);
			form.AddField("auth_key", _authKey);
			form.AddField("receipt", args.receipt);
			form.AddField("is_test_inapp", args.IsTestInApp);

			DebugLog("Request inapp_ios\n");
			DebugLog("user_id " + args.userId + "\n");
			DebugLog("auth_key ***\n");
			DebugLog("receipt " + args.receipt + "\n");
			DebugLog("is_test_inapp " + args.IsTestInApp + "\n");

			StartCoroutine(SendRequest(form, (response) => {
				DebugLog("InappIos : \n" + response);
				var data = JsonConvert.DeserializeObject<InAppResponse>(response);
				if (onCompleted!=null) onCompleted(data);
			}, onFail));
		}

		/// <summary>
		/// Records tutorial state together with a power-up id and count in one request; the reply
		/// is a TutorialResponse.
		/// </summary>
		public void TutorialRecord(TutorialArgs args, Action<TutorialResponse> onCompleted, Action<int> onFail) {
			WWWForm form = new WWWForm();
			form.AddField("cmd_id", "tutorial_record");
			form.AddField("user_id", args.UserId);
			form.AddField("auth_key", _authKey);
			form.AddField("tutorial_id", args.TutorialId);
			form.AddField("completion_state", args.CompletionState);
			form.AddField("powerup_id", args.PowerUpId);
			form.AddField("powerup_count", args.PowerUpCount);

			DebugLog("Send : TutorialRecord");
			StartCoroutine(SendRequest(form, (response) => {
				DebugLog("Tutorial Record \n" + response + "\n\n");
				var data = JsonConvert.DeserializeObject<TutorialResponse>(response);
				if (onCompleted!=null) onCompleted(data);
			}, onFail));
		}

		/// <summary>
		/// Shares TutorialResponse with TutorialRecord, so both callbacks can use one handler.
		/// </summary>
		public void TutorialReward(int userId, int rewardId, Action<TutorialResponse> onCompleted, Action<int> onFail) {
			WWWForm form = new WWWForm();
			form.AddField("cmd_id", "tutorial_reward");
			form.AddField("user_id", userId);
			form.AddField("auth_key", _authKey);
			form.AddField("tutorial_reward_id", rewardId);

			DebugLog("Send : TutorialReward " + rewardId);
			StartCoroutine(SendRequest(form, (response) => {
				DebugLog("Tutorial Reward \n" + response + "\n\n");
				var data = JsonConvert.DeserializeObject<TutorialResponse>(response);
				if (onCompleted!=null) onCompleted(data);
			}, onFail));
		}

		/// <summary>
		/// The log string below repeats every form field by hand. A field added to the form has to
		/// be added to the log too, or the log will no longer match what is sent.
		/// </summary>
		public void LevelRecord(LevelArgs args, Action<LevelRecordResponse> onCompleted, Action<int> onFail) {
			WWWForm form = new WWWForm();
			form.AddField("cmd_id", "level_record");
			form.AddField("user_id", args.UserId);
			form.AddField("auth_key", _authKey);
			form.AddField("level_id", args.Levelid);
			form.AddField("stars", args.Stars);
			form.AddField("score", args.Score);
			form.AddField("moves", args.Moves);
			form.AddField("completion_state", args.CompletionState);

			string log = string.Empty;
			log += "cmd_id level_record\n";
			log += "user_id " + args.UserId + "\n";
			log += "auth_key ***\n";
			log += "level_id " + args.Levelid + "\n";
			log += "stars " + args.Stars + "\n";
			log += "score " + args.Score + "\n";
			log += "moves " + args.Moves + "\n";
			log += "completion_state " + args.CompletionState + "\n";

			DebugLog("Send : LevelRecord \n " + log);
			StartCoroutine(SendRequest(form, (response) => {
				DebugLog("Level Record \n" + response + "\n\n");
				var data = JsonConvert.DeserializeObject<LevelRecordResponse>(response);
				if (onCompleted!=null) onCompleted(data);
			}, onFail));
		}

		/// <summary>
		/// Replies with PowerUpDataResponse, the same type PurchasePowerUp and Cheat_SetPowerups
		/// return.
		/// </summary>
		public void LevelConsumePowerUp(int userId, int powerUpId, int levelId, Action<PowerUpDataResponse> onCompleted, Action<int> onFail) {
			WWWForm form = new WWWForm();
			form.AddField("cmd_id", "level_consume_powerup");
			form.AddField("user_id", userId);
			form.AddField("auth_key", _authKey);
			form.AddField("level_id", levelId);
			form.AddField("powerup_id", powerUpId);

			DebugLog("Send : LevelConsumePowerUp");
			StartCoroutine(SendRequest(form, (response) => {
				DebugLog("LevelConsumePowerUp \n" + response + "\n\n");
				var data = JsonConvert.DeserializeObject<PowerUpDataResponse>(response);
				if (onCompleted != null) onCompleted(data);
			}, onFail));
		}

		/// <summary>
		/// This command and SocialRatingLevel both deserialize into FriendsMapResponse; this one
		/// sends no level_id.
		/// </summary>
		public void SocialRatingProgress(int userId, Action<FriendsMapResponse> onCompleted, Action<int> onFail) {
			WWWForm form = new WWWForm();
			form.AddField("cmd_id", "social_rating_progress");
			form.AddField("user_id", userId);
			form.AddField("auth_key", _authKey);

			StartCoroutine(SendRequest(form, (response) => {
				DebugLog("SocialRatingProgress \n" + response + "\n\n");
				var data = JsonConvert.DeserializeObject<FriendsMapResponse>(response);
				if (onCompleted != null) onCompleted(data);
			}, onFail));
		}

		public void SocialRatingLevel(int userId, int levelId, Action<FriendsMapResponse> onCompleted, Action<int> onFail) {
			WWWForm form = new WWWForm();
			form.AddField("cmd_id", "social_rating_level");
			form.AddField("user_id", userId);
			form.AddField("auth_key", _authKey);
			form.AddField("level_id", levelId);

			StartCoroutine(SendRequest(form, (response) => {
				DebugLog("SocialRatingLevel \n" + response + "\n\n");
				var data = JsonConvert.DeserializeObject<FriendsMapResponse>(response);
				if (onCompleted != null) onCompleted(data);
			}, onFail));
		}

		/// <summary>
		/// Here the friend id is a string, while SocialGiftSend takes an int; both go out under the
		/// same user_friend_id field.
		/// </summary>
		public void SocialInvite(int userId, string friendServerId, Action<SocialCommonResponse> onCompleted, Action<int> onFail) {
			WWWForm form = new WWWForm();
			form.AddField("cmd_id", "social_invite");
			form.AddField("user_id", userId);
			form.AddField("auth_key", _authKey);
			form.AddField("user_friend_id", friendServerId);

			StartCoroutine(SendRequest(form, (response) => {
				DebugLog("SocialInvite \n" + response + "\n\n");
				var data = JsonConvert.DeserializeObject<SocialCommonResponse>(response);
				if (onCompleted != null) onCompleted(data);
			}, onFail));
		}

		/// <summary>
		/// The hand-built log repeats the form fields and masks auth_key.
		/// </summary>
		public void SocialGiftSend(int userId, int friendServerId, Action<SocialCommonResponse> onCompleted, Action<int> onFail) {
			WWWForm form = new WWWForm();
			form.AddField("cmd_id", "social_gift_send");
			form.AddField("user_id", userId);
			form.AddField("auth_key", _authKey);
			form.AddField("user_friend_id", friendServerId);

			string log = "cmd_id social_gift_send\n";
			log += "userId " + userId + "\n";
			log += "auth_key ***\n";
			log += "user_friend_id " + friendServerId + "\n";
			DebugLog(log);

			StartCoroutine(SendRequest(form, (response) => {
				DebugLog("SocialGiftSend \n" + response + "\n\n");
				var data = JsonConvert.DeserializeObject<SocialCommonResponse>(response);
				if (onCompleted != null) onCompleted(data);
			}, onFail));
		}

		/// <summary>
		/// Sends a gift id, not a friend id; the reply type is shared with the other social
		/// commands.
		/// </summary>
		public void SocialGiftAccept(int userId, int giftId, Action<SocialCommonResponse> onCompleted, Action<int> onFail) {
			WWWForm form = new WWWForm();
			form.AddField("cmd_id", "social_gift_accept");
			form.AddField("user_id", userId);
			form.AddField("auth_key", _authKey);
			form.AddField("social_gift_id", giftId);

			StartCoroutine(SendRequest(form, (response) => {
				DebugLog("SocialGiftAccept \n" + response + "\n\n");
				var data = JsonConvert.DeserializeObject<SocialCommonResponse>(response);
				if (onCompleted != null) onCompleted(data);
			}, onFail));
		}

		/// <summary>
		/// Same shape as SocialGiftAccept, sending social_reward_id instead.
		/// </summary>
		public void SocialRewardClaim(int userId, int rewardId, Action<SocialCommonResponse> onCompleted, Action<int> onFail) {
			WWWForm form = new WWWForm();
			form.AddField("cmd_id", "social_reward_claim");
			form.AddField("user_id", userId);
			form.AddField("auth_key", _authKey);
			form.AddField("social_reward_id", rewardId);

			StartCoroutine(SendRequest(form, (response) => {
				DebugLog("SocialRewardClaim \n" + response + "\n\n");
				var data = JsonConvert.DeserializeObject<SocialCommonResponse>(response);
				if (onCompleted != null) onCompleted(data);
			}, onFail));
		}
		
		/// <summary>
		/// Fetches the list with only user_id and auth_key; the reply is a SocialGiftsResponse.
		/// </summary>
		public void GetSocialGiftList(int userId, Action<SocialGiftsResponse> onCompleted, Action<int> onFail) {
			WWWForm form = new WWWForm();
			form.AddField("cmd_id", "social_gift_list");
			form.AddField("user_id", userId);
			form.AddField("auth_key", _authKey);
			
			StartCoroutine(SendRequest(form, (response) => {
				DebugLog("GetSocialGiftList \n" + response + "\n\n");
				var data = JsonConvert.DeserializeObject<SocialGiftsResponse>(response);
				if (onCompleted!=null) onCompleted(data);
			}, onFail));
		}

		/// <summary>
		/// The reply body is only logged; success means it passed SendRequest's error checks.
		/// </summary>
		public void SetUserName(int userId, string name, Action onCompleted, Action<int> onFail) {
			WWWForm form = new WWWForm();
			form.AddField("cmd_id", "user_set_name");
			form.AddField("user_id", userId);
			form.AddField("auth_key", _authKey);
			form.AddField("name", name);

			DebugLog("Send : SetUserName ~ " + name);
			StartCoroutine(SendRequest(form, (response) => {
				DebugLog("SetUserName \n" + response + "\n\n");
				if (onCompleted != null) onCompleted();
			}, onFail));
		}

		/// <summary>
		/// The ids are joined with '|'. For example, ["a","b"] becomes "a|b". An empty array sends
		/// an empty friends field. A null array throws in the foreach.
		/// </summary>
		public void RegisterSocialFriends(int userId, string[] friendsId, Action<FriendsRegisterResponse> onCompleted, Action<int> onFail) {
			string printF = "friends \n";
			string stringF = string.Empty;
			foreach (string id in friendsId) {
				stringF += id + "|";
				printF += id + "\n";
			}
			printF += "\n";
			DebugLog(printF);
			// Drops the trailing '|' added in the loop. The length check matters: with no ids
			// stringF stays empty, and Substring(0, -1) would throw.
			if (stringF.Length > 0) stringF = stringF.Substring(0, stringF.Length - 1);

			DebugLog("{" + stringF + "}");

			string tempString = stringF;
			DebugLog(tempString);

			WWWForm form = new WWWForm();
			form.AddField("cmd_id", "social_friends_register");
			form.AddField("user_id", userId);
			form.AddField("auth_key", _authKey);
			form.AddField("friends", tempString);

			printF = "cmd social_friends_register\n";
			printF += "user_id " + userId + "\n";
			printF += "auth_key ***\n";
			printF += "friends " + tempString + "\n";
			DebugLog(printF);

			DebugLog("Send : RegisterSocialFriends");
			StartCoroutine(SendRequest(form, (response) => {
				DebugLog("RegisterSocialFriends \n" + response + "\n\n");
				var data = JsonConvert.DeserializeObject<FriendsRegisterResponse>(response);
				if (onCompleted != null) onCompleted(data);
			}, onFail));
		}

		/// <summary>
		/// Copies the raw UTF-16 code units in memory order, two bytes per character, so "ab" gives
		/// 4 bytes. Unlike Base64Encode, no text encoding is applied.
		/// </summary>
		byte[] GetBytes(string str) {
			byte[] bytes = new byte[str.Length * sizeof(char)];
			Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
			return bytes;
		}

		/// <summary>
		/// Buys one power-up by id; the reply is a PowerUpDataResponse.
		/// </summary>
		public void PurchasePowerUp(int userId, int powerUpId, Action<PowerUpDataResponse> onCompleted, Action<int> onFail) {
			WWWForm form = new WWWForm();
			form.AddField("cmd_id", "purchase_powerup");
			form.AddField("user_id", userId);
			form.AddField("auth_key", _authKey);
			form.AddField("powerup_id", powerUpId);

			DebugLog("Send : PurchasePowerUp");
			StartCoroutine(SendRequest(form, (response) => {
				DebugLog("PurchasePowerUp \n" + response + "\n\n");
				var data = JsonConvert.DeserializeObject<PowerUpDataResponse>(response);
				if (onCompleted != null) onCompleted(data);
			}, onFail));
		}

		public void InternalPurchase(int userId, VirtualResourceType resourceType, Action<InternalPurchaseResponse> onCompleted, Action<int> onFail) {
			// Maps the resource type to a command name; only LifesRefill and Moves have one.
			string cmdId = GetInternalPurchaseCmdID(resourceType);

			// An unmapped type fails at once with code -1 and sends no request.
			if (String.IsNullOrEmpty(cmdId)) {
				DebugLog(String.Format("InternalPurchase - {0}: incorrect resourse type (no such internal purchase)", resourceType));
				if (onFail != null) onFail(-1);

				return;
			}

			WWWForm form = new WWWForm();
			form.AddField("cmd_id", cmdId);
			form.AddField("user_id", userId);
			form.AddField("auth_key", _authKey);

			DebugLog("Send: InternalPurchase - " + resourceType);

			StartCoroutine(SendRequest(form, (response) => {
				DebugLog(String.Format("InternalPurchase - {0} (response):\n{1}\n\n", resourceType, response));

				InternalPurchaseResponse data = JsonConvert.DeserializeObject<InternalPurchaseResponse>(response);
				if (onCompleted != null) onCompleted(data);
			}, (errorCode) => {
				DebugLog(String.Format("InternalPurchase - {0} (error):\n{1}\n\n", resourceType, errorCode));
				if (onFail != null) onFail(errorCode);
			}));
		}

		/// <summary>
		/// The cheat commands below share one pattern: send the target values with the auth key,
		/// deserialize the reply, and log and forward any error code.
		/// </summary>
		public void Cheat_SetCoins(int userId, int coinsAmount, Action<CheatResourceResponse> onCompleted, Action<int> onFail) {
			WWWForm form = new WWWForm();
			form.AddField("cmd_id", "cheat_gold");
			form.AddField("user_id", userId);
			form.AddField("auth_key", _authKey);
			form.AddField("gold", coinsAmount);

			DebugLog("Send: Cheat_SetCoins: " + coinsAmount);

			StartCoroutine(SendRequest(form, (response) => {
				CheatResourceResponse data = JsonConvert.DeserializeObject<CheatResourceResponse>(response);
				if (onCompleted != null) onCompleted(data);
			}, (errorCode) => {
				DebugLog(String.Format("Cheat_SetCoins (error):\n{0}\n\n", errorCode));
				if (onFail != null) onFail(errorCode);
			}));
		}

		/// <summary>
		/// Sends the amount under the lives field with cmd_id cheat_lives; the reply is logged
		/// before it is deserialized.
		/// </summary>
		public void Cheat_SetLifes(int userId, int lifesAmount, Action<CheatResourceResponse> onCompleted, Action<int> onFail) {
			WWWForm form = new WWWForm();
			form.AddField("cmd_id", "cheat_lives");
			form.AddField("user_id", userId);
			form.AddField("auth_key", _authKey);
			form.AddField("lives", lifesAmount);

			DebugLog("Send: Cheat_SetLifes: " + lifesAmount);

			StartCoroutine(SendRequest(form, (response) => {
				DebugLog(response);
				CheatResourceResponse data = JsonConvert.DeserializeObject<CheatResourceResponse>(response);
				if (onCompleted != null) onCompleted(data);
			}, (errorCode) => {
				DebugLog(String.Format("Cheat_SetLifes (error):\n{0}\n\n", errorCode));
				if (onFail != null) onFail(errorCode);
			}));
		}

		/// <summary>
		/// All three social values go in one request, so they are set together.
		/// </summary>
		public void Cheat_SetSocialStats(int userId, int socialExp, int socialLevel, int socialSublevel, Action<CheatResourceResponse> onCompleted, Action<int> onFail) {
			WWWForm form = new WWWForm();
			form.AddField("cmd_id", "cheat_social");
			form.AddField("user_id", userId);
			form.AddField("auth_key", _authKey);
			form.AddField("social_exp", socialExp);
			form.AddField("social_level", socialLevel);
			form.AddField("social_sublevel", socialSublevel);

			DebugLog(String.Format("Send: Cheat_SetSocialStats:\nSocial exp: {0}\nSocial level: {1}\nSocial sublevel: {2}", socialExp, socialLevel, socialSublevel));

			StartCoroutine(SendRequest(form, (response) => {
				CheatResourceResponse data = JsonConvert.DeserializeObject<CheatResourceResponse>(response);
				if (onCompleted != null) onCompleted(data);
			}, (errorCode) => {
				DebugLog(String.Format("Cheat_SetSocialStats (error):\n{0}\n\n", errorCode));
				if (onFail != null) onFail(errorCode);
			}));
		}

		public void Cheat_SetPowerups(int userId, UserPowerUpItem[] powerUps, Action<PowerUpDataResponse> onCompleted, Action<int> onFail) {
			string powerUpsStr = string.Empty;

			// Each item becomes "id:count,". For example, items (3,5) and (7,1) build "3:5,7:1,"
			// before the trim. A null array throws here.
			foreach (UserPowerUpItem puItem in powerUps) {
				powerUpsStr += string.Format("{0}:{1},", puItem.powerup_id, puItem.count);
			}
			
			// Removes the final comma. An empty array leaves an empty string, which Base64Encode
			// turns into an empty string as well.
			powerUpsStr = powerUpsStr.TrimEnd(',');
			powerUpsStr = Base64Encode(powerUpsStr);

			DebugLog(powerUpsStr);

			WWWForm form = new WWWForm();
			form.AddField("cmd_id", "cheat_powerup");
			form.AddField("user_id", userId);
			form.AddField("auth_key", _authKey);
			form.AddField("powerups", powerUpsStr);

			DebugLog("Send: CheatPowerups");

			StartCoroutine(SendRequest(form, (response) => {
				DebugLog(response);

				PowerUpDataResponse data = JsonConvert.DeserializeObject<PowerUpDataResponse>(response);
				if (onCompleted != null) onCompleted(data);
			}, (errorCode) => {
				DebugLog(String.Format("CheatPowerups (error):\n{0}\n\n", errorCode));
				if (onFail != null) onFail(errorCode);
			}));
		}

		public void Cheat_SetLevelsProgress(int userId, LevelItem[] levels, Action<LevelsProgressResponse> onCompleted, Action<int> onFail) {
			string levelsStr = string.Empty;

			foreach (LevelItem level in levels) {
				// Each level becomes "id:stars:score:moves:state,". For example, level 12 with 3
				// stars, score 4500, 18 moves and state 1 gives "12:3:4500:18:1,".
				levelsStr += string.Format("{0}:{1}:{2}:{3}:{4},", level.level_id, level.stars, level.score, level.moves, level.completion_state);
			}
			
			levelsStr = levelsStr.TrimEnd(',');
			// Encoded the same way as the power-up list, so the server receives Base64 of the
			// UTF-8 text.
			levelsStr = Base64Encode(levelsStr);

			DebugLog(levelsStr);

			WWWForm form = new WWWForm();
			form.AddField("cmd_id", "cheat_level");
			form.AddField("user_id", userId);
			form.AddField("auth_key", _authKey);
			form.AddField("levels", levelsStr);

			DebugLog("Send: CheatLevelsProgress");

			StartCoroutine(SendRequest(form, (response) => {
				DebugLog("SET LEVEL PROGRESS RESPONSE:\n" + response);

				LevelsProgressResponse data = JsonConvert.DeserializeObject<LevelsProgressResponse>(response);
				if (onCompleted != null) onCompleted(data);
			}, (errorCode) => {
				DebugLog(String.Format("CheatLevelsProgress (error):\n{0}\n\n", errorCode));
				if (onFail != null) onFail(errorCode);
			}));
		}

		/// <summary>
		/// Sends only user_id and auth_key; the reply is a ResetProgressResponse.
		/// </summary>
		public void Cheat_ResetProgress(int userId, Action<ResetProgressResponse> onCompleted, Action<int> onFail) {
			WWWForm form = new WWWForm();
			form.AddField("cmd_id", "cheat_reset");
			form.AddField("user_id", userId);
			form.AddField("auth_key", _authKey);

			DebugLog("Send: CheatResetProgress");

			StartCoroutine(SendRequest(form, (response) => {
				ResetProgressResponse data = JsonConvert.DeserializeObject<ResetProgressResponse>(response);
				if (onCompleted != null) onCompleted(data);
			}, (errorCode) => {
				DebugLog(String.Format("CheatResetProgress (error):\n{0}\n\n", errorCode));
				if (onFail != null) onFail(errorCode);
			}));
		}

		/// <summary>
		/// Uses the security key, not the auth key, so like the greeting it can run before any
		/// login.
		/// </summary>
		public void GetCountryCode(int userId, Action<GeoResponse> onCompleted, Action<int> onFail) {
			WWWForm form = new WWWForm();
			form.AddField("cmd_id", "geo");
			form.AddField("user_id", userId);
			form.AddField("security_key", _serverConfiguration.SecurityKey); 

			DebugLog("Send: GetCountryCode");

			StartCoroutine(SendRequest(form, (response) => {
				GeoResponse data = JsonConvert.DeserializeObject<GeoResponse>(response);
				if (onCompleted != null) onCompleted(data);
			}, (errorCode) => {
				DebugLog(String.Format("GetCountryCode (error):\n{0}\n\n", errorCode));
				if (onFail != null) onFail(errorCode);
			}));
		}

		/// <summary>
		/// Only the timestamp field of PingResponse reaches the caller.
		/// </summary>
		public void Ping(int userId, Action<long> onCompleted, Action<int> onFail) {
			DebugLog("Ping");
			WWWForm form = new WWWForm();
			form.AddField("cmd_id", "ping");
			form.AddField("user_id", userId);
			form.AddField("auth_key", _authKey);

			DebugLog("Send : Ping");
			StartCoroutine(SendRequest(form, (response) => {
				DebugLog("Ping \n" + response + "\n\n");
				var data = JsonConvert.DeserializeObject<PingResponse>(response);
				if (onCompleted != null) onCompleted(data.timestamp);
			}, (errorCode) => {
				DebugLog("Ping error: " + errorCode);
				if (onFail != null) onFail(errorCode);
			}));
		}

		/// <summary>
		/// Static, so it needs no instance. It reports only whether some network type is available,
		/// not whether the server answers.
		/// </summary>
		public static bool IsConnect() {
			NetworkReachability status = Application.internetReachability;
			return status != NetworkReachability.NotReachable;
		}

		/// <summary>
		/// Requests GET because no form is given. It checks isDone once per frame and, on failure,
		/// reports ResponseException without any server error id.
		/// </summary>
		IEnumerator DownloadStatisProcessing(string url, Action<string> onCompleted, Action<int> onFail) {
			WWW www = new WWW(url);
			// The first yield means the completion check starts on the next frame at the earliest.
			yield return null;
			while (!www.isDone) {
				yield return null;
			}

			if( www.error!=null )
			{
				if (onFail!=null) onFail(ResponseStatus.ResponseException);
				yield break;
			}

			if (onCompleted!=null) onCompleted(www.text);
		}

		/// <summary>
		/// The path every command uses: reachability check, POST, polling once per frame, then
		/// error classification before onCompleted.
		/// </summary>
		IEnumerator SendRequest(WWWForm form, Action<string> onCompleted, Action<int> onFail) {
			// This logs the whole form, with security_key and auth_key written as "***" like the
			// per-command logs.
			DebugLog("Request data: " + MaskKeys(form.GetStringData()));
			// This check runs before the first yield. Unity runs a coroutine up to its first yield
			// inside StartCoroutine, so the NotConnection failure fires before the command method
			// returns.
			if( !IsConnect() )
			{
				if (onFail!=null) onFail(ResponseStatus.NotConnection);
				yield break;
			}
			// Passing a form makes this a POST to RequestURL, the same URL for every command; only
			// the cmd_id field tells commands apart.
			WWW www = new WWW(_serverConfiguration.RequestURL, form);
			yield return null;
			while (!www.isDone) {
				yield return null;
			}

			if( www.error!=null )
			{
				DebugLog(" ERROR : " + www.error);
				if (onFail!=null) onFail(ResponseStatus.ResponseException);
				yield break;
			}

			string responseText = www.text;
			// Server errors are found by exact text, so {"status":"error","id":5} matches but a
			// body with a space after the colon would not, and would go to onCompleted instead.
			int indexError = responseText.IndexOf("\"status\":\"error\"");
			if( indexError!=-1 )
			{
				DebugLog("RESPONSE ERROR : " + responseText);
				// The whole body is re-parsed as ErrorResponse, and its id becomes the code given
				// to onFail.
				ErrorResponse error = JsonConvert.DeserializeObject<ErrorResponse>(responseText);
				if (onFail!=null) onFail(error.id);
				yield break;
			}

			if (onCompleted!=null) 
				onCompleted(responseText);
		}

		/// <summary>
		/// Resolves this machine's own host name synchronously and keeps the first IPv4 address in
		/// the list. It stores "None" when no IPv4 address is found or the device is offline.
		/// </summary>
		public void CheckLocalIPAddress() {
			if (IsConnect()) {
				IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());
				foreach (var ip in host.AddressList) {
					if (ip.AddressFamily == AddressFamily.InterNetwork) {
						_ipAddress = ip.ToString();
						return;
					}
				}
				_ipAddress = "None";
			}
			else {
				_ipAddress = "None";
			}
		}
		/// <summary>
		/// Looks up the address only while the field is null or empty. "None" is not empty, so a
		/// failed lookup is kept until CheckLocalIPAddress is called directly.
		/// </summary>
		public string LocalIPAdress {
			get {
				if (string.IsNullOrEmpty(_ipAddress)) {
					CheckLocalIPAddress();
				}
				return _ipAddress;
			}
		}
		
		/// <summary>
		/// Any resource type other than the two handled cases returns an empty string, which
		/// InternalPurchase treats as a failure.
		/// </summary>
		string GetInternalPurchaseCmdID(VirtualResourceType resourceType) {
			string id = string.Empty;

			switch (resourceType) {
				case VirtualResourceType.LifesRefill:
					id = "purchase_live";
					break;
				case VirtualResourceType.Moves:
					id = "purchase_moves";
					break;
			}

			return id;
		}

		string MaskKeys(string data) {
			if (data == null) return data;
			// Replaces both the raw key and its URL-escaped form, because form string data is
			// URL-encoded. Null or empty keys are skipped, since String.Replace throws on an empty
			// search value.
			foreach (string key in new string[] { _serverConfiguration.SecurityKey, _authKey }) {
				if (string.IsNullOrEmpty(key)) continue;
				data = data.Replace(key, "***").Replace(WWW.EscapeURL(key), "***");
			}
			return data;
		}

		/// <summary>
		/// Base64 of the UTF-8 bytes: every three bytes become four characters, so the 7-byte
		/// "3:5,7:1" encodes to 12 characters.
		/// </summary>
		string Base64Encode(string text) {
			byte[] textBytes = System.Text.Encoding.UTF8.GetBytes(text);
			
			return Convert.ToBase64String(textBytes);
		}
	}
}
