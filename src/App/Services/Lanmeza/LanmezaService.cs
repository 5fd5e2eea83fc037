/*
 * Connects the app to the Lanmeza social service and wraps its HTTP API. Inititalize copies the
 * service settings from a BuildEnvironment. Connection then opens an external URL, and EventScheme
 * parses a returned uri to store an access token in a static field and raise the complete or
 * canceled event. Every API call serializes a request carrying that token, posts it as JSON
 * through the shared SendRequest coroutine, and hands back either a deserialized response or an
 * int error code. Message senders take and return a sequence counter the caller must keep, and an
 * optional coroutine re-polls the playing status every ten minutes.
 */
using Modules.App.Context;
using Modules.App.Context.Inject;
using Modules.App.Data.Settings.Environment;
using Modules.App.Data.Users;
using Modules.App.Services.Network;
using Modules.App.Services.Network.Data;
using Modules.App.Services.Lanmeza.Request;
using Modules.App.Services.Lanmeza.Response;
using Modules.App.Services.Lanmeza.Type;

using Newtonsoft.Json;

using System;
using System.Collections;
using System.Collections.Generic;

using Common.Tools;
using Common.Tools.Singleton;
using Common.Utils;

using HTTP;

using UnityEngine;

namespace Modules.App.Services.Lanmeza
{
    /// <summary>
    /// Derives from MonoBehaviour because every request runs as a coroutine on this component.
    /// Deactivating or destroying its GameObject stops pending requests, and their callbacks then
    /// never fire.
    /// </summary>
    public class LanmezaService : MonoBehaviour
    {
        /// <summary>
        /// EventScheme discards any decoded token shorter than this many characters and reports a
        /// cancel instead.
        /// </summary>
        private const int TokenSizeLimit = 30;
        /// <summary>
        /// Prefix of every message tag, followed by the sequence number; with seq 5 the tag is
        /// LanmezaHeroes#5.
        /// </summary>
        private const string LanmezaTag = "LanmezaHeroes#";
        
        /// <summary>
        /// Both configurations stay null until Inititalize runs, so any request method called
        /// earlier throws on its first configuration access.
        /// </summary>
        private Modules.App.Data.Settings.Configuration.Social.LanmezaConfiguration _lanmezaConfiguration;
        private Modules.App.Data.Settings.Configuration.Server.ServerConfiguration _serverConfiguration;
        
        /// <summary>
        /// Static, so the token is shared by every instance and outlives this component. It stays
        /// empty until EventScheme stores one, and every API request body sends its current value.
        /// </summary>
        private static string _accessToken = string.Empty;
        
        /// <summary>
        /// Looked up through the AppContext singleton on each access rather than cached, so it
        /// reflects whatever context is current at call time.
        /// </summary>
        private AppContextInject _appInject { get { return MonoSingleton<Modules.App.Context.AppContext>.Instance.AppContextInject; } }
        
        public string AccessToken
        {
            get { return _accessToken; }
            set { _accessToken = value; }
        }

        public static Action OnConnectionComplete;
        public static Action OnConnectionCanceled;
        public static Action OnConnectionFailed;
        
        /// <summary>
        /// Handle of the polling loop, kept so StopCheckingPlayerStatus can end it and a restart
        /// never leaves two loops running.
        /// </summary>
        Coroutine _checkStatusCoroutine;
        
        /// <summary>
        /// Replaces every occurrence of the current token with *** before logging; no masking
        /// happens while the token is empty or the value is null.
        /// </summary>
        private void DebugLog(string value)
        {
            if (value != null && !string.IsNullOrEmpty(_accessToken))
            {
                value = value.Replace(_accessToken, "***");
            }

            DebugUtils.Log(value, DebugGroup.Lanmeza);
        }

        public void Inititalize( BuildEnvironment buildEnvironment)
        {
            _lanmezaConfiguration = buildEnvironment.LanmezaConfiguration;
            _serverConfiguration = buildEnvironment.ServerConfiguration;
        }

        /// <summary>
        /// Goes through Unity's Android Java bridge, passing the current activity to a static Java
        /// helper, so it only works in an Android player.
        /// </summary>
        public bool HasLanmezaApplication()
        {
            var unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var mainClass = new AndroidJavaClass("com.lanmeza.vbconnect.MainActivity");
            var main = unity.GetStatic<AndroidJavaObject>("currentActivity");
            return mainClass.CallStatic<bool>("hasClientLanmeza", main);
        }
        
        //---------------------------------------------------------------------------

        public void Connection()
        {
            string androidKEY = _lanmezaConfiguration.AndroidKey;
            // The format string receives app id, requested permissions and Android key in that
            // order; changing the placeholder order in LanmezaRequest.LanmezaConnect needs a matching
            // change here.
            string messURL = string.Format(LanmezaRequest.LanmezaConnect, _lanmezaConfiguration.AppId, _lanmezaConfiguration.RequestPermissions, androidKEY);

            DebugLog(messURL);

            // Starts the server wait timer before leaving the app. Nothing in this method waits
            // for a reply.
            _appInject.ServerCommands.StartTimeWait();
            Application.OpenURL(messURL);
        }
        
        public void EventScheme(string uri)
        {
            Dictionary<string, string> dict = getParameters(uri);

            DebugLog("Get Token\n");
            // Masks the raw token inside the logged uri before it is decoded, so the text matches
            // the token exactly as it appears in the uri.
            DebugLog((dict.ContainsKey("token") && !string.IsNullOrEmpty(dict["token"]) ? uri.Replace(dict["token"], "***") : uri) + "\n\n");

            if (dict.ContainsKey("auth-result") && dict.ContainsKey("token"))
            {
                _accessToken = ReplaceASCIICodes(dict["token"]);

                // Example: a 12-character token is below TokenSizeLimit, so it is cleared and
                // OnConnectionCanceled fires instead of OnConnectionComplete.
                if (_accessToken.Length < TokenSizeLimit)
                {
                    _accessToken = string.Empty;
                }

                if (!string.IsNullOrEmpty(_accessToken) && OnConnectionComplete != null)
                {
                    OnConnectionComplete();
                }
                else if (string.IsNullOrEmpty(_accessToken) && OnConnectionCanceled != null)
                {
                    OnConnectionCanceled();
                }
            }
        }

        //---------------------------------------------------------------------------
        
        public void CheckPlayingStatus(string userId
										, System.Action<StatusResponse> onComplete
										, System.Action<int> onFail = null)
        {
            // Posts the token, user id and app id as an ActiveUserRequest. The reply is parsed
            // into StatusResponse only when onComplete is given, and its status field is not
            // checked here. Transport and HTTP failures reach onFail as an int.
            string url = _lanmezaConfiguration.RequestURL + LanmezaRequest.CurrentlyPlayingStatus; ;
            HTTP.Request request = new HTTP.Request("POST", url);

            ActiveUserRequest param = new ActiveUserRequest();
            param.token = _accessToken;
            param.user_id = userId;
            param.app_id = _lanmezaConfiguration.AppId;
            request.Text = JsonConvert.SerializeObject(param);
            
            DebugLog(url + "\n---\nrequest\n");
            DebugLog(JsonConvert.SerializeObject(param) + "\n\n\nresponse\n----\n");
            
            StartCoroutine(
                SendRequest(request
                            , response =>
                            {
                                DebugLog((response.Text) + "\n\n\n\n");
                                
                                if (onComplete != null)
                                {
                                    onComplete(JsonConvert.DeserializeObject<StatusResponse>(response.Text));
                                }
                            }
                            , errorCode => 
                            {
                                DebugLog("Check Action User \n" + LanmezaResponseStatus.GetErrorNameByCode(errorCode) + "\n\n\n\n");
                                
                                if (onFail != null)
                                {
                                    onFail(errorCode);
                                }
                            }
                            )
                );
        }
        
        //---------------------------------------------------------------------------
        
        public void GetUserProfile(System.Action<ProfileResponse> onSuccess, System.Action<int> onFail = null)
        {
            // Sends only the token, wrapped in BaseRequestParameter. onFail receives either a
            // transport or HTTP code from SendRequest, or the API status from the parsed body when
            // that status is not Success.
            string url = _lanmezaConfiguration.RequestURL + LanmezaRequest.GetUserProfile;
            HTTP.Request request = new HTTP.Request("POST", url);

            BaseRequestParameter<string> param = new BaseRequestParameter<string>(_accessToken);
            request.Text = JsonConvert.SerializeObject(param);

            DebugLog(string.Format("GetUserProfile {0} : {1}\n\n", DateTime.Now, url));
            DebugLog("GetUserProfile : request");
            DebugLog("GetUserProfile : " + JsonConvert.SerializeObject(param) + "\n\n");
            StartCoroutine(
                SendRequest(request
                            , response =>
                            {
                                DebugLog("GetUserProfile " + DateTime.Now + " : response");
                                DebugLog("GetUserProfile : " + response.Text + "\n\n");
                                ProfileResponse profileResponse = JsonConvert.DeserializeObject<ProfileResponse>(response.Text);

								// Id and Photo arrive with + and / percent-encoded.
								// ReplaceASCIICodes restores only those two characters, and it
								// runs before the status check.
								profileResponse.Id = ReplaceASCIICodes(profileResponse.Id);
								profileResponse.Photo = ReplaceASCIICodes(profileResponse.Photo);

                                if (profileResponse.status != LanmezaResponseStatus.Success)
                                {
                                    if (onFail != null) onFail(profileResponse.status);
                                    return;
                                }

                                if (onSuccess != null) onSuccess(profileResponse);
                            }
                            , errorCode =>
                            {
                                DebugLog("Get User Profile : " + LanmezaResponseStatus.GetErrorNameByCode(errorCode));

                                if (onFail != null) onFail(errorCode);
                            }
                            )
                );
        }

        //---------------------------------------------------------------------------
        
        public void StartCheckingPlayerStatus(string userID)
        {
            // Stops any running loop first, so repeated calls never stack polling loops.
            StopCheckingPlayerStatus();
            
            _checkStatusCoroutine = StartCoroutine(CoroutineCheckingPlayerStatus(userID));
        }
        
        public void StopCheckingPlayerStatus()
        {
            if (_checkStatusCoroutine != null)
            {
                StopCoroutine(_checkStatusCoroutine);
                _checkStatusCoroutine = null;
            }
        }
        
        /// <summary>
        /// Polls once immediately and then every 600 seconds until stopped. Both callbacks are
        /// null, so results and errors are discarded.
        /// </summary>
        IEnumerator CoroutineCheckingPlayerStatus(string userID)
        {
            while (true)
            {
                CheckPlayingStatus(userID, null, null);
                yield return new WaitForSeconds(600f);
            }
        }
        
        //---------------------------------------------------------------------------
        
        public void GetFriendsList(System.Action<FriendListResponse> onSuccess, System.Action<int> onFail = null)
        {
            // Same token-only request as GetUserProfile, but the body status is not checked: any
            // HTTP success is parsed, passed through ReplaceASCIICodesInFriends and handed to
            // onSuccess. Nothing is parsed when onSuccess is null.
            string url = _lanmezaConfiguration.RequestURL + LanmezaRequest.GetFriendList;
            HTTP.Request request = new HTTP.Request("POST", url);

            BaseRequestParameter<string> param = new BaseRequestParameter<string>(_accessToken);
            request.Text = JsonConvert.SerializeObject(param);

            DebugLog(string.Format("GetFriendsList {0} : {1}\n---\n\nrequest\n\n", DateTime.Now, url));
            DebugLog("GetFriendsList + " + JsonConvert.SerializeObject(param) + "\n\n\nwait response\n----\n");

            StartCoroutine(
                SendRequest(request
                            , response =>
                            {
                                DebugLog(string.Format("GetFriendsList {0} : respose : {1}\n\n\n", DateTime.Now, response.Text));
                                if (onSuccess != null)
                                {
                                    FriendListResponse friendListResponse = JsonConvert.DeserializeObject<FriendListResponse>(response.Text);
                                    friendListResponse.ReplaceASCIICodesInFriends();
                                    onSuccess(friendListResponse);
                                }
                            }
                            , errorCode =>
                            {
                                DebugLog("Get Friends List : " + LanmezaResponseStatus.GetErrorNameByCode(errorCode));

                                if (onFail != null) onFail(errorCode);
                            }
                            )
                );
        }

        //---------------------------------------------------------------------------

        public int SendInviteForUser(int seq, Friend friend, System.Action<Friend> onSuccess, System.Action<int> onFail)
        {
            // seq is incremented before use and then returned, so the caller must store the result
            // and pass it into the next Send call to keep tags distinct. Example: seq 4 builds tag
            // LanmezaHeroes#5 with seq 5 and returns 5.
            seq++;
            MessageRequest message = new MessageRequest();
            message.token = _accessToken;
            message.dest = friend.Id;
            message.tag = LanmezaTag + seq.ToString();
            message.seq = seq;
            message.type = MessageType.Invitation;

            // Body parts are added in the order text, image, caption. The image URL comes from the
            // game server configuration, not the Lanmeza one, and unlike the gift, brag and reward
            // messages no action link is added.
            message.AddTextMessage(_appInject.LocalizationService.Get(Const.AppTexts.LanmezaMessage_SendInvite_Desccription));
            message.AddImageMessage(_serverConfiguration.RequestURL + ConstantStatic.LanmezaMsgImageINVITE);
            message.AddCaptionMessage(_appInject.LocalizationService.Get(Const.AppTexts.LanmezaMessage_SendInvite_Button));
            
            // onFail is reached in two ways: through SendLanmezaMessage for transport or HTTP
            // failures, and here for a reply whose status is not Success.
            SendLanmezaMessage(message
                            , (MessageResponse response) =>
                            {
                                if (response.status == LanmezaResponseStatus.Success && onSuccess != null)
                                {
                                    onSuccess(friend);
                                }
                                else if (response.status != LanmezaResponseStatus.Success && onFail != null)
                                {
                                    onFail(response.status);
                                }
                            }
                            , onFail
                            );

            return seq;
        }

        //---------------------------------------------------------------------------

        public int SendGiftForUser(int seq, Friend friend, System.Action<Friend> onSuccess, System.Action<int> onFail)
        {
            // Follows the same sequence rule as SendInviteForUser: incremented, used in both tag
            // and seq, then returned.
            seq++;
            MessageRequest message = new MessageRequest();
            message.token = _accessToken;
            message.dest = friend.Id;
            message.tag = LanmezaTag + seq.ToString();
            message.seq = seq;
            message.type = MessageType.Help;

            message.AddTextMessage(_appInject.LocalizationService.Get(Const.AppTexts.LanmezaMessage_SendGift_Description));
            message.AddImageMessage(_serverConfiguration.RequestURL + ConstantStatic.LanmezaMsgImageGIFT);
            message.AddCaptionMessage(_appInject.LocalizationService.Get(Const.AppTexts.LanmezaMessage_SendGift_Button));
            message.AddActionMessage("vb" + _lanmezaConfiguration.AppId + "://");
            
            SendLanmezaMessage(message
                            , response =>
                            {
                                if (response.status == LanmezaResponseStatus.Success && onSuccess != null)
                                {
                                    onSuccess(friend);
                                }
                                else if (response.status != LanmezaResponseStatus.Success && onFail != null)
                                {
                                    onFail(response.status);
                                }
                            }
                            , onFail
                            );

            return seq;
        }

        //---------------------------------------------------------------------------

        public int SendBragsBeatMeForUser(int seq, int levelNumber, Friend friend, System.Action<Friend> onSuccess, System.Action<int> onFail)
        {
            seq++;

            var preposition1  = _appInject.LocalizationService.Get(Const.AppTexts.LanmezaMessage_SendBrag_Desccription1);
            var preposition2 = _appInject.LocalizationService.Get(Const.AppTexts.LanmezaMessage_SendBrag_Desccription2);
            
            MessageRequest message = new MessageRequest();
            message.token = _accessToken;
            message.dest = friend.Id;
            message.tag = LanmezaTag + seq.ToString();
            message.seq = seq;
            message.type = MessageType.BragsBeatMe;

            message.AddTextMessage(string.Format("{0} {1} {2}", preposition1, levelNumber, preposition2));
            message.AddImageMessage(_serverConfiguration.RequestURL + ConstantStatic.LanmezaMsgImageTEASE);
            message.AddCaptionMessage(_appInject.LocalizationService.Get(Const.AppTexts.LanmezaMessage_SendBrag_Button));
            message.AddActionMessage("vb" + _lanmezaConfiguration.AppId + "://");
            
            SendLanmezaMessage(message
                            , response =>
                            {
                                if (response.status == LanmezaResponseStatus.Success && onSuccess != null)
                                {
                                    onSuccess(friend);
                                }
                                else if (response.status != LanmezaResponseStatus.Success && onFail != null)
                                {
                                    onFail(response.status);
                                }
                            }
                            , onFail
                            );

            return seq;
        }

        //---------------------------------------------------------------------------

        public int SendRewardForUser(int seq, Action onSuccess, Action<int> onFail)
        {
            // Sent to dest "0" rather than to a friend. It uses fixed English text and caption
            // instead of localized strings, and reuses the gift image.
            seq++;
            MessageRequest message = new MessageRequest();
            message.token = _accessToken;
            message.dest = "0";
            message.tag = LanmezaTag + seq.ToString();
            message.seq = seq;
            message.type = MessageType.Reward;
            
            message.AddTextMessage("Reward");
            message.AddImageMessage(_serverConfiguration.RequestURL + ConstantStatic.LanmezaMsgImageGIFT);
            message.AddCaptionMessage("Click To Play");
            message.AddActionMessage("vb" + _lanmezaConfiguration.AppId + "://");

            SendLanmezaMessage(message
                            , response =>
                            {
                                if (response.status == LanmezaResponseStatus.Success && onSuccess != null)
                                {
                                    onSuccess();
                                }
                                else if (response.status != LanmezaResponseStatus.Success && onFail != null)
                                {
                                    onFail(response.status);
                                }
                            }
                            , onFail
                            );

            return seq;
        }

        //---------------------------------------------------------------------------

        public void SendLanmezaMessage(MessageRequest message
									, Action<MessageResponse> onSuccess
									, Action<int> onFail = null)
        {
            // Shared sender for every message type. onSuccess receives the parsed MessageResponse
            // whatever its status says, so checking the status is left to the caller, as the
            // Send…ForUser methods do.
            string url = _lanmezaConfiguration.RequestURL + LanmezaRequest.SendingMessages;
            HTTP.Request request = new HTTP.Request("POST", url);

            string jsonString = JsonConvert.SerializeObject(message);
            
            DebugLog(url + "\n\nrequest\n\n---\nType Message : " + message.type);
            DebugLog(JsonConvert.SerializeObject(message) + "\n\nresponse\n\n---");

            request.Text = jsonString;
            StartCoroutine(
                SendRequest(request
                            , response =>
                            {
                                DebugLog(response.Text + "\n\n\n");
                                if (onSuccess != null) onSuccess(JsonConvert.DeserializeObject<MessageResponse>(response.Text));
                            }
                            , errorCode =>
                            {
                                DebugLog("Send Lanmeza Message : " + LanmezaResponseStatus.GetErrorNameByCode(errorCode) + "\n");

                                if (onFail != null) onFail(errorCode);
                            }
                            )
                );
        }

        //---------------------------------------------------------------------------

        public void DownloadPhoto(string photoId, Action<Texture2D> onComplete)
        {
            // A null or empty id completes synchronously with a null texture and starts no
            // download.
            if (string.IsNullOrEmpty(photoId))
            {
                if (onComplete != null) onComplete(null);
                return;
            }

            // ShareHostDownloadPhoto is used as a format string whose {0} receives the photo id.
            string url = _lanmezaConfiguration.ShareURL + LanmezaRequest.ShareHostDownloadPhoto;

            url = string.Format(url, photoId);

            DebugLog("Begin Download photo " + photoId + "\n\n" + url + "\n");

            StartCoroutine(DownloadPhotoProcess(url, onComplete));
        }

        //---------------------------------------------------------------------------

        private IEnumerator DownloadPhotoProcess(string url, Action<Texture2D> OnComplete)
        {
            // The WWW object is awaited by yielding it. Any error gives the callback a null
            // texture, and "Done" is logged only when a callback is present.
            WWW www = new WWW(url);
            yield return www;

            if (www.error != null)
            {
                if (OnComplete != null) OnComplete(null);
                yield break;
            }

            if (OnComplete != null)
            {
                DebugLog("Download Photo : Done");
                OnComplete(www.texture);
            }
        }

        //---------------------------------------------------------------------------

        private IEnumerator SendRequest(HTTP.Request request, Action<HTTP.Response> onSuccess, Action<int> onFail)
        {
            // Three failure exits each end the coroutine. No network gives NotInsterConnection
            // before anything is sent, and a request exception gives Exception. Any status other
            // than RequestSuccesful passes the response's own status value, so onFail mixes these
            // internal codes with raw response statuses.
            if (!NetworkService.IsConnect())
            {
                if (onFail != null) onFail(LanmezaResponseStatus.NotInsterConnection);
                yield break;
            }

            yield return request.Send();

            if (request.exception != null)
            {
                DebugLog("exception : " + request.exception + string.Empty);
                if (onFail != null) onFail(LanmezaResponseStatus.Exception);
                yield break;
            }

            HTTP.Response response = request.response;
            if (response.status != LanmezaResponseStatus.RequestSuccesful)
            {
                DebugLog("ERROR : " + response.status + " " + LanmezaResponseStatus.GetErrorNameByCode(response.status));
                if (onFail != null) onFail(response.status);
                yield break;
            }

            if (onSuccess != null) onSuccess(response);
        }

        //---------------------------------------------------------------------------

        private Dictionary<string, string> getParameters(string uri)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();

            var split = uri.Split('?');
            var split2 = split[1].Split('&');

            var checkKey = split[0].Substring(split[0].LastIndexOf('/') + 1);

            result.Add(checkKey, string.Empty);

            DebugLog(split[0]);
            DebugLog(checkKey);

            foreach (var p in split2)
            {
                var idx = p.IndexOf('=');
                result.Add(p.Substring(0, idx), p.Substring(idx + 1));
            }

            return result;
        }
        
        /// <summary>
        /// Decodes only %2B to + and %2F to /, leaving every other escape as it is. Example:
        /// a%2Bb%2Fc becomes a+b/c, and null passes through as null.
        /// </summary>
        private string ReplaceASCIICodes(string str)
        {
            if (str == null) return null;
            str = str.Replace("%2B", "+");
            return str.Replace("%2F", "/");
        }
        //---------------------------------------------------------------------------

    }
}
