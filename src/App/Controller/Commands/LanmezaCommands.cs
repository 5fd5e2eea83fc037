/*
 * Connects the current player to the Lanmeza service, loads the profile and friend list into the
 * player and friend models, and sends invites, gifts, brag messages and rewards through that
 * service. Initialize hooks the service's static connection callbacks, so a connection started by
 * CheckAndConnectionToLanmeza or ConnectionToLanmeza ends in ConnectionAsLanmezaCompleted or
 * ConnectionAsLanmezaCanceled, and results are reported on LanmezaConnectSuccessSignal. A
 * non-empty Token on the current player is what marks a Lanmeza session, and failures while
 * loading the profile fall back to a guest session through ResetToGuestSession. Photos are fetched
 * one friend at a time and turned into sprites, with default avatars when a download returns
 * nothing.
 */
using System;
using UnityEngine;
using Common.Utils;
using Modules.App.Controller.Commands.Base;
using Modules.App.Data.Users;
using Modules.App.Services.Const;
using Modules.App.Services.Network;
using Modules.App.Services.Resource.Sprites.Const;
using Modules.App.Services.Lanmeza;
using Modules.App.Services.Lanmeza.Response;
using Modules.App.Services.Lanmeza.Type;

namespace Modules.App.Controller.Commands
{
    public class LanmezaCommands : CommandsBase
    {
        private const int NumberAttemptsFroPhotos = 3;

        public LanmezaCommands()
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            // The callbacks are static and assigned with =, so the most recently initialized
            // instance replaces any handlers set earlier.
            LanmezaService.OnConnectionComplete = ConnectionAsLanmezaCompleted;
            LanmezaService.OnConnectionCanceled = ConnectionAsLanmezaCanceled;
        }

        public override void Release()
        {
            LanmezaService.OnConnectionComplete = null;
            LanmezaService.OnConnectionFailed = null;
            base.Release();
        }

        void DebugLog(string log)
        {
            DebugUtils.Log(log, DebugGroup.Lanmeza);
        }

        #region Region: Check Internet & Lanmeza Application

        public bool HasInternet()
        {
            return NetworkService.IsConnect();
        }

        public bool HasLanmezaApplication()
        {
            return _appInject.LanmezaService.HasLanmezaApplication();
        }

        /// <summary>
        /// Reads only local state: a non-empty Token on the current player is what marks a Lanmeza
        /// login, and no request is made to the service.
        /// </summary>
        public bool HasToken()
        {
            var player = _appInject.PlayerModel.CurrentPlayer;
            return !string.IsNullOrEmpty(player.Token);
        }

        /// <summary>
        /// Both checks are local, internet reachability and a stored token, not a live session
        /// check with the service.
        /// </summary>
        public bool IsLanmezaConnected()
        {
            return HasInternet() && HasToken();
        }
        #endregion

        #region Region: Lanmeza API

        /// <summary>
        /// When the app is installed the result arrives later through the callbacks hooked in
        /// Initialize; otherwise the player is asked whether to get the app.
        /// </summary>
        public void CheckAndConnectionToLanmeza()
        {
            if (HasLanmezaApplication())
            {
                Debug.Log("Lanmeza is installed.");
                _appInject.LanmezaService.Connection();
            }
            else
            {
                _appInject.UIService.ShowNoLanmezaDialog(MobileDialog_NoLanmezaDialogResult);
            }
        }
        /// <summary>
        /// YES opens the redirect link and reports Wait, NO reports Nope, and any other dialog
        /// result dispatches nothing, so listeners hear no result for it.
        /// </summary>
        private void MobileDialog_NoLanmezaDialogResult(MNDialogResult result)
        {
            switch (result)
            {
                case MNDialogResult.YES:
                    _appInject.AnalyticsService.OpenAdjustRedirectURL();
                    _appInject.LanmezaConnectSuccessSignal.Dispatch(ResultConnection.Wait);
                    break;
                case MNDialogResult.NO:
                    _appInject.LanmezaConnectSuccessSignal.Dispatch(ResultConnection.Nope);
                    break;
            }
        }

        public void ConnectionToLanmeza()
        {
            _appInject.LanmezaService.Connection();
        }

        /// <summary>
        /// Does nothing without internet; the polling is keyed by the current player's UserId.
        /// </summary>
        public void StartCheckingPlayerStatus()
        {
            if (HasInternet())
            {
                var player = _appInject.PlayerModel.CurrentPlayer;
                _appInject.LanmezaService.StartCheckingPlayerStatus(player.UserId);
            }
        }

        public void StopCheckingPlayerStatus()
        {
            _appInject.LanmezaService.StopCheckingPlayerStatus();
        }

        /// <summary>
        /// The player's MessageSeq is handed to the service and the value it returns is stored back
        /// and saved locally, so the next send continues from the updated sequence. An unknown
        /// userId fails with -1 before the service is called, leaving MessageSeq untouched.
        /// </summary>
        public void SendInviteForUser(string userId, Action<Friend> onSuccess, Action<int> onFail)
        {
            var friend = _appInject.FriendModel.GetFriend(userId);
            if (friend == null)
            {
                if (onFail != null) onFail(-1);
                return;
            }

            var player = _appInject.PlayerModel.CurrentPlayer;
            var messageSeq = player.MessageSeq;
            messageSeq = _appInject.LanmezaService.SendInviteForUser(messageSeq, friend, onSuccess, onFail);

            player.MessageSeq = messageSeq;
            // Of the send methods here, only invites are logged to analytics.
            _appInject.AnalyticsService.LogAdjustEvent("InviteSent");
            _appInject.PlayerCommands.SaveLocalPlayer(true);
        }

        /// <summary>
        /// Same sequence handling as SendInviteForUser, without the analytics event.
        /// </summary>
        public void SendGiftForUser(string userId, Action<Friend> onSuccess, Action<int> onFail)
        {
            var friend = _appInject.FriendModel.GetFriend(userId);
            if (friend == null)
            {
                if (onFail != null) onFail(-1);
                return;
            }

            var player = _appInject.PlayerModel.CurrentPlayer;
            var messageSeq = player.MessageSeq;
            messageSeq = _appInject.LanmezaService.SendGiftForUser(messageSeq, friend, onSuccess, onFail);

            player.MessageSeq = messageSeq;
            _appInject.PlayerCommands.SaveLocalPlayer(true);
        }

        /// <summary>
        /// Passes levelNumber through to the service; sequence handling and the -1 failure match
        /// SendInviteForUser.
        /// </summary>
        public void SendBragsBeatForUser(string userId, int levelNumber, Action<Friend> onSuccess, Action<int> onFail)
        {
            var friend = _appInject.FriendModel.GetFriend(userId);
            if (friend == null)
            {
                if (onFail != null) onFail(-1);
                return;
            }

            var player = _appInject.PlayerModel.CurrentPlayer;
            var messageSeq = player.MessageSeq;
            messageSeq = _appInject.LanmezaService.SendBragsBeatMeForUser(messageSeq, levelNumber, friend, onSuccess, onFail);

            player.MessageSeq = messageSeq;
            _appInject.PlayerCommands.SaveLocalPlayer(true);
        }

        /// <summary>
        /// Needs no friend lookup, so there is no early -1 failure; the sequence is still updated
        /// and saved.
        /// </summary>
        public void SendRewardForCurrent(Action onSuccess, Action<int> onFail)
        {
            var player = _appInject.PlayerModel.CurrentPlayer;
            var messageSeq = player.MessageSeq;
            messageSeq = _appInject.LanmezaService.SendRewardForUser(messageSeq, onSuccess, onFail);

            player.MessageSeq = messageSeq;
            _appInject.PlayerCommands.SaveLocalPlayer(true);
        }

        #endregion

        #region Region: Lanmeza API Callback & Support

        /// <summary>
        /// Stops the server wait timer first, then copies the service's access token into the
        /// player. The connect counter grows even when the token turns out empty, in which case
        /// Nope is reported; otherwise the result of LoadLanmezaProfile is passed on as the
        /// connection result.
        /// </summary>
        void ConnectionAsLanmezaCompleted()
        {
            _appInject.ServerCommands.StopTimeWait();

            var player = _appInject.PlayerModel.CurrentPlayer;
            player.Token = _appInject.LanmezaService.AccessToken;

            player.NumberConnectLanmeza += 1;

            if (string.IsNullOrEmpty(player.Token))
            {
                _appInject.LanmezaConnectSuccessSignal.Dispatch(ResultConnection.Nope);
            }
            else
            {
                LoadLanmezaProfile(value =>
                {
                    _appInject.LanmezaConnectSuccessSignal.Dispatch(value);
                });
            }
        }

        private void ConnectionAsLanmezaCanceled()
        {
            _appInject.LanmezaConnectSuccessSignal.Dispatch(ResultConnection.Nope);
        }

        /// <summary>
        /// Switches the player to a guest session and saves it. UserId is cleared only when a token
        /// was present, so an id left from a Lanmeza login is dropped while a guest's existing id
        /// is kept, and the service token is cleared so later service calls do not use that
        /// account.
        /// </summary>
        public void ConnectionAsGuestCompleted()
        {
            var player = _appInject.PlayerModel.CurrentPlayer;
            player.IsAskedTypeSession = true;
            player.Photo = string.Empty;
            player.Name = string.Empty;
            if (!string.IsNullOrEmpty(player.Token))
            {
                player.UserId = string.Empty;
            }
            player.Token = string.Empty;
            player.NumberConnectGuest += 1;
            _appInject.LanmezaService.AccessToken = string.Empty;
            _appInject.PlayerCommands.SaveLocalPlayer(true);
        }

        /// <summary>
        /// Never asked gives None, asked with an empty token gives Guest, and asked with a token
        /// gives Lanmeza.
        /// </summary>
        public TypeSession GetTypeSession()
        {
            var player = _appInject.PlayerModel.CurrentPlayer;

            if (!player.IsAskedTypeSession)
                return TypeSession.None;

            if (player.IsAskedTypeSession && string.IsNullOrEmpty(player.Token))
                return TypeSession.Guest;
            return TypeSession.Lanmeza;
        }

        /// <summary>
        /// The listed codes are failures; every other status, including codes not listed here,
        /// counts as valid.
        /// </summary>
        private bool IsValidStatus(int status)
        {
            switch (status)
            {
                case LanmezaResponseStatus.InternalFailure:
                case LanmezaResponseStatus.BadAppid:
                case LanmezaResponseStatus.NotPermitted:
                case LanmezaResponseStatus.NotRegistered:
                case LanmezaResponseStatus.NotAuthenticated:
                case LanmezaResponseStatus.ReceiverNotReg:
                case LanmezaResponseStatus.NoSuitableDevice:
                return false;
            }
            return true;
        }

        /// <summary>
        /// Chains three steps: profile, then friends list, then the player's own photo, with
        /// OnComplete called at the end of whichever branch is taken. Success needs all three; an
        /// invalid status or a profile error gives Exception, a friend-list error gives Error, and
        /// each failure first resets to a guest session.
        /// </summary>
        public void LoadLanmezaProfile(Action<ResultConnection> OnComplete = null)
        {
            DebugLog("LoadLanmezaProfile : Begin ~ " + DateTime.Now);
            Player player = _appInject.PlayerModel.CurrentPlayer;
            _appInject.LanmezaService.GetUserProfile(
                profile =>
                {
                    if (!IsValidStatus(profile.status))
                    {
                        ResetToGuestSession();

                        if (OnComplete != null)
                        {
                            OnComplete(ResultConnection.Exception);
                        }
                        return;
                    }

                    player.IsAskedTypeSession = true;
                    player.UserId = profile.Id;
                    player.Name = profile.Name;
                    player.Photo = profile.Photo;
                    // RTL is detected on the raw name before ReverseName runs, so the reversal
                    // decision is made on the unmodified text.
                    player.IsRTL = _appInject.LocalizationService.IsRTLName(player.Name);
                    player.Name = _appInject.LocalizationService.ReverseName(player.Name, player.IsRTL);
                    // An empty name after reversal is replaced by a localized placeholder and
                    // flagged with isFakeName.
                    if (string.IsNullOrEmpty(player.Name))
                    {
                        player.Name = _appInject.LocalizationService.Get(AppTexts.PlayerName_You_Placeholder_LevelTarget);
                        player.isFakeName = true;
                    }
                    else
                    {
                        player.isFakeName = false;
                    }

                    _appInject.LanmezaService.GetFriendsList(
                        friends =>
                        {
                            foreach (var friend in friends.AppAddressBook)
                            {
                                // The address book can hold the player's own id; it is skipped so
                                // the player is not added as a friend.
                                if (friend.Key.Equals(player.UserId))
                                continue;

                                Friend f = new Friend();
                                f.Id = friend.Key;
                                // Friends start as silhouettes with the default friend avatar;
                                // DownloadFriendsPhoto can later replace it and clear the flag
                                // when a photo arrives.
                                f.IsSilhouette = true;
                                f.Photo = friend.Value.Photo;
                                f.HasGame = friend.Value.Has;

                                f.Avatar = GetDefaultAvatar(true);

                                f.IsRTL = _appInject.LocalizationService.IsRTLName(friend.Value.Name);
                                f.Name = _appInject.LocalizationService.ReverseName(friend.Value.Name, f.IsRTL);
                                if (string.IsNullOrEmpty(f.Name))
                                {
                                    f.Name = _appInject.LocalizationService.Get(AppTexts.FriendName_Placeholder);
                                    f.isFakeName = true;
                                }
                                else
                                {
                                    f.isFakeName = false;
                                }

                                _appInject.FriendModel.AddFriend(f);
                            }

                            // A null sprite, from an empty photo id or a failed download, leaves
                            // the player as a silhouette with the default player avatar, and the
                            // connection still counts as Success.
                            DownloadPhoto(player.Photo, (sprite) =>
                            {
                                player.Avatar = sprite;
                                player.IsSilhouette = sprite == null;

                                if (player.IsSilhouette)
                                {
                                    player.Avatar = GetDefaultAvatar();
                                }

                                if (OnComplete != null)
                                {
                                    OnComplete(ResultConnection.Success);
                                }
                            });
                        },
                        errorCode =>
                        {
                            ResetToGuestSession();

                            if (OnComplete != null)
                            {
                                OnComplete(ResultConnection.Error);
                            }
                        });
                },
                errorCode =>
                {
                    ResetToGuestSession();

                    if (OnComplete != null)
                    {
                        OnComplete(ResultConnection.Exception);
                    }
                });
            DebugLog("LoadLanmezaProfile : End ~ " + DateTime.Now);
        }

        /// <summary>
        /// Clears the service token, then checks the player stored in the database: if that copy
        /// holds a token all game data is reset, otherwise the local player is reloaded.
        /// </summary>
        private void ResetToGuestSession()
        {
            _appInject.LanmezaService.AccessToken = string.Empty;
            Player dbPlayer = _appInject.PlayerCommands.GetPlayerFromDB();
            if (!string.IsNullOrEmpty(dbPlayer.Token))
            {
                _appInject.PlayerCommands.ResetAllGameData();
            }
            else
            {
                _appInject.PlayerCommands.LoadLocalPlayer(0L);
            }
        }

        public Sprite GetDefaultAvatar(bool friend = false)
        {
            if (friend)
            {
                return _appInject.SpriteProvider.Get(AppSprites.AvatarDefaultFriends);
            }
            else
            {
                return _appInject.SpriteProvider.Get(AppSprites.AvatarDefaultPlayer);
            }
        }

        public void DownloadFriendsPhoto(string[] friendsIds)
        {
            DownloadFriendsPhotoProcess(0, friendsIds);
        }

        /// <summary>
        /// Copies the friend ids into an array first so the sequential process walks a fixed list
        /// of keys across its callbacks.
        /// </summary>
        public void DownloadFriendsPhoto()
        {
            string[] keyCollection = new string[_appInject.FriendModel.Friends.Count];
            int i = 0;
            foreach (var kvp in _appInject.FriendModel.Friends)
            {
                keyCollection[i] = kvp.Key;
                i++;
            }
            DownloadFriendsPhotoProcess(0, keyCollection);
        }

        /// <summary>
        /// Downloads one photo at a time: the next index starts only from the previous download's
        /// completion callback, and missing friends or empty photo ids are skipped. Example: keys
        /// a, b, c with b not in the model fetch a, then c, then stop when idx reaches 3.
        /// </summary>
        void DownloadFriendsPhotoProcess(int idx, string[] keys)
        {
            if (idx > keys.Length - 1)
                return;

            Friend friend = _appInject.FriendModel.GetFriend(keys[idx]);
            if (friend == null)
            {
                DownloadFriendsPhotoProcess(idx + 1, keys);
                return;
            }

            if (string.IsNullOrEmpty(friend.Photo))
            {
                DownloadFriendsPhotoProcess(idx + 1, keys);
            }
            else
            {
                DownloadPhoto(friend, () =>
                {
                    DownloadFriendsPhotoProcess(idx + 1, keys);
                });
            }
        }

        /// <summary>
        /// A null texture sets the default friend avatar and silhouette flag without dispatching
        /// FriendAvatarUpdateSignal; only a real photo is announced to listeners.
        /// </summary>
        public void DownloadPhoto(Friend friend, Action onComplete)
        {
            if (string.IsNullOrEmpty(friend.Photo) && onComplete != null)
            {
                onComplete();
            }

            _appInject.LanmezaService.DownloadPhoto(friend.Photo, texture =>
            {
                if (texture == null)
                {
                    friend.IsSilhouette = true;
                    friend.Avatar = GetDefaultAvatar(true);
                    if (onComplete != null)
                    {
                        onComplete();
                    }
                    return;
                }

                // The sprite covers the whole texture with a centred pivot.
                friend.Avatar = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                friend.IsSilhouette = false;

                _appInject.FriendAvatarUpdateSignal.Dispatch(friend);

                if (onComplete != null)
                {
                    onComplete();
                }
            });
        }

        /// <summary>
        /// Reports null for an empty id or a failed download and leaves any fallback avatar to the
        /// caller.
        /// </summary>
        public void DownloadPhoto(string photoId, Action<Sprite> onCoplete)
        {
            if (string.IsNullOrEmpty(photoId))
            {
                if (onCoplete != null)
                {
                    onCoplete(null);
                }

                return;
            }

            _appInject.LanmezaService.DownloadPhoto(photoId, texture =>
            {
                if (texture == null)
                {
                    if (onCoplete != null)
                    {
                        onCoplete(null);
                    }
                    return;
                }

                if (onCoplete != null)
                {
                    onCoplete(Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f)));
                }
                return;
            });
        }

        #endregion
    }
}
