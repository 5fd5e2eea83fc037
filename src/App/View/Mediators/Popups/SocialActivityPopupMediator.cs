/*
 * Drives the social popup: it fills the gift and invite friend lists, shows social points and
 * level progress, and sends gifts and invites through connection checks and server commands.
 * Activation wires the popup events, the shared invite confirm popup and four app signals.
 * Deactivation removes them all and resets both item lists. Buttons are disabled as soon as they
 * are clicked and re-enabled on offline or failure paths, while success callbacks recompute friend
 * state. A countdown in Update refreshes every friend's gift and invite state once a minute,
 * aligned to the clock minute when the popup is shown.
 */
using System;
using System.Collections.Generic;
using Modules.App.Services.Const;
using Modules.App.View.UI.Popups;
using UnityEngine;
using DG.Tweening;
using Modules.App.Services.Network.Data;
using Modules.App.Data.Users;
using Modules.App.View.UI.Panels;

namespace Modules.App.View.Mediators.Popups
{
	public class SocialActivityPopupMediator : Base.PopupViewMediator
	{
		/// <summary>
		/// Seconds between friend-state refreshes after the first, aligned tick.
		/// </summary>
		private const int SecondsForUpdate = 60;
		/// <summary>
		/// Seconds until the next refresh, counted down by frame time in Update.
		/// </summary>
		private float _timeLeft;
		private SocialActivityPopup _socialActivityPopup;
		private InviteConfirmPopup _inviteConfirmPopup;

		protected override void Activation()
		{
			_socialActivityPopup = (SocialActivityPopup) _view;
			// Popup shared through the UI service; this mediator listens for its confirm event, so
			// confirmed invites come back here with the user ID.
			_inviteConfirmPopup = _appInject.UIService.InviteConfirmPopup;

			_socialActivityPopup.Showing += SocialActivityPopup_Showing;
			_socialActivityPopup.Hiding += SocialActivityPopup_Hiding;
			_socialActivityPopup.InviteButtonClicked += SocialActivityPopup_InviteClicked;
			_socialActivityPopup.SendGiftButtonClicked += SocialActivityPopup_SendGiftClicked;
			_socialActivityPopup.SwitchPopupTypeButtonClicked += SocialActivityPopup_SwitchPopupTypeClicked;
			_socialActivityPopup.CloseButtonClicked += SocialActivityPopup_CloseClicked;

			_inviteConfirmPopup.ConfirmInviteButtonClicked += InviteConfirmPopup_ConfirmInviteClicked;

			_appInject.FriendAvatarUpdateSignal.AddListener(SocialActivity_UpdateFriendAvatars);
			_appInject.PlayerSocialPointsChangedSignal.AddListener(SocialActivity_ChangeSocialPoint);
			_appInject.LanmezaDownloadDataCompletedSignal.AddListener(SocialActivity_LanmezaDownloadDataCompleted);
			_appInject.CurrentTTimeFromServerSignal.AddListener(AppContext_CurretTimeOfServer);
		}

		protected override void Deactivation()
		{
			_socialActivityPopup.Showing -= SocialActivityPopup_Showing;
			_socialActivityPopup.Hiding -= SocialActivityPopup_Hiding;
			_socialActivityPopup.InviteButtonClicked -= SocialActivityPopup_InviteClicked;
			_socialActivityPopup.SendGiftButtonClicked -= SocialActivityPopup_SendGiftClicked;
			_socialActivityPopup.SwitchPopupTypeButtonClicked -= SocialActivityPopup_SwitchPopupTypeClicked;
			_socialActivityPopup.CloseButtonClicked -= SocialActivityPopup_CloseClicked;

			_inviteConfirmPopup.ConfirmInviteButtonClicked -= InviteConfirmPopup_ConfirmInviteClicked;

			_appInject.FriendAvatarUpdateSignal.RemoveListener(SocialActivity_UpdateFriendAvatars);
			_appInject.PlayerSocialPointsChangedSignal.RemoveListener(SocialActivity_ChangeSocialPoint);
			_appInject.LanmezaDownloadDataCompletedSignal.RemoveListener(SocialActivity_LanmezaDownloadDataCompleted);
			_appInject.CurrentTTimeFromServerSignal.RemoveListener(AppContext_CurretTimeOfServer);
			_socialActivityPopup.ResetAllGiftPanelItems();
			_socialActivityPopup.ResetAllInvitePanelItems();
			_socialActivityPopup = null;
		}

		/// <summary>
		/// Read on every access, so it reflects the player model's current player rather than a
		/// cached copy.
		/// </summary>
		private Data.Users.Player _currentPlayer
		{
			get { return _appInject.PlayerModel.CurrentPlayer; }
		}

		private void SocialActivityPopup_Showing()
		{
			_appInject.SoundService.PlayOpenPopupSfx();

			// Order: popup Setup first, then the tab message and point value, the progress bar,
			// the friend lists, an immediate state refresh, and finally the timer alignment.
			_socialActivityPopup.Setup();

			// Any type other than GiftPopup counts as the invite tab, both here and in
			// GetSocialPoint.
			_socialActivityPopup.SetMessageText(_socialActivityPopup.SocialActivityPopupType != SocialActivityPopupType.GiftPopup
				? _appInject.LocalizationService.Get(AppTexts.SocialActivity_InviteTabMessage)
				: _appInject.LocalizationService.Get(AppTexts.SocialActivity_GiftTabMessage));
			_socialActivityPopup.SetMessageValue(GetSocialPoint());

			var socialLevel = _appInject.SocialCommands.GetSocialLevel(_currentPlayer.SocialLevel);
			_socialActivityPopup.SetupSocialPointsProgressBarPanel(socialLevel, _currentPlayer.SocialPoints);

			SetupFriends();
			// Friend states are refreshed right away, so lock timers are correct on show instead
			// of after the first timer tick.
			SocialPopupMediator_TimerTick();
			// Aligns the next tick to the next whole minute of the device clock: at a reading of
			// 45 seconds, _timeLeft is 15, so the next refresh comes after about 15 seconds and
			// then every 60.
			_timeLeft = SecondsForUpdate - System.DateTime.Now.Second;
		}

		/// <summary>
		/// Returns the experience shown next to the tab message: SocialGiftExp on the gift tab,
		/// SocialInviteExp for every other type.
		/// </summary>
		private int GetSocialPoint()
		{
			int pointsValue = ConstantStatic.SocialGiftExp;
			if (_socialActivityPopup.SocialActivityPopupType != SocialActivityPopupType.GiftPopup)
			{
				pointsValue = ConstantStatic.SocialInviteExp;
			}
			return pointsValue;
		}

		private void SocialActivityPopup_Hiding()
		{
			_appInject.SoundService.PlayClosePopupSfx();
		}

		private void SocialActivityPopup_CloseClicked()
		{
			_appInject.SoundService.PlayCloseClickSfx();

			_appInject.UIService.Hide(_socialActivityPopup);
		}

		private void SocialActivityPopup_InviteClicked(string userID)
		{
			_appInject.SoundService.PlayClickSfx();
			// The button is disabled first so repeated clicks can't start a second check; here it
			// is re-enabled only on the offline path, since the online path opens the confirm
			// popup for this user ID.
			_socialActivityPopup.SetInvitePanelItemButtonEnable(userID, false);

			_appInject.ConnectionService.CheckConnection(() =>
			{
				_inviteConfirmPopup.SetUserID(userID);
				_appInject.UIService.Show(_inviteConfirmPopup);
			}, () =>
			{
				_socialActivityPopup.SetInvitePanelItemButtonEnable(userID, true);
				_appInject.UIService.ShowNoInternetConnectionPopup();
			});
		}

		private void SocialActivityPopup_SendGiftClicked(string userID)
		{
			_appInject.SoundService.PlayClickSfx();
			// Same pattern as invites: the button stays disabled while the connection check and
			// server call run, and it is re-enabled on a server error or when offline.
			_socialActivityPopup.SetItemSendGiftButtonEnable(userID, false);

			_appInject.ConnectionService.CheckConnection(() =>
			{
				Debug.Log("SocialActivityPopup_SendGiftClicked " + userID);

				_appInject.ServerCommands.SocialSendGift(userID,
					LanmezaService_SendGiftForUser_OnSuccess,
					(errorCode) =>
					{
						// The button is re-enabled before the error code is handled, so the user
						// can retry whatever the code is.
						_socialActivityPopup.SetItemSendGiftButtonEnable(userID, true);
						LanmezaService_SendGiftForUser_OnFail(errorCode);
					});
			}, () =>
			{
				_socialActivityPopup.SetItemSendGiftButtonEnable(userID, true);
				_appInject.UIService.ShowNoInternetConnectionPopup();
			});
		}

		private void SocialActivityPopup_SwitchPopupTypeClicked(SocialActivityPopupType socialActivityPopupType)
		{
			_appInject.SoundService.PlayClickSfx();

			// Panels are switched first, so the checks below read the new popup type.
			_socialActivityPopup.SwitchPanels(socialActivityPopupType);

			_socialActivityPopup.SetMessageText(_socialActivityPopup.SocialActivityPopupType != SocialActivityPopupType.GiftPopup
				? _appInject.LocalizationService.Get(AppTexts.SocialActivity_InviteTabMessage)
				: _appInject.LocalizationService.Get(AppTexts.SocialActivity_GiftTabMessage));
			_socialActivityPopup.SetMessageValue(GetSocialPoint());
		}

		private void SocialActivity_ChangeSocialPoint(int value)
		{
			// The level-up check runs before the level is read, so the progress bar uses the level
			// after any promotion; points are read from the current player.
			_appInject.SocialCommands.CheckSocialLevelUp();

			var socialLevel = _appInject.SocialCommands.GetSocialLevel(_currentPlayer.SocialLevel);
			_socialActivityPopup.SetupSocialPointsProgressBarPanel(socialLevel, _currentPlayer.SocialPoints);
		}

		private void SocialActivity_UpdateFriendAvatars(Friend friend)
		{
			// Friends with the game live in the gift panel and the rest in the invite panel,
			// matching the split made in SetupFriends.
			if (friend.HasGame)
			{
				_socialActivityPopup.SetGiftPanelItemAvatar(friend.Id, friend.Avatar);
			}
			else
			{
				_socialActivityPopup.SetInvitePanelItemAvatar(friend.Id, friend.Avatar);
			}
		}

		private void SetupFriends()
		{
			// Without a player token the lists are left as they are.
			if (string.IsNullOrEmpty(_currentPlayer.Token))
				return;

			// Both lists are cleared before they are filled again from the client service.
			_socialActivityPopup.ResetAllInvitePanelItems();
			_socialActivityPopup.ResetAllGiftPanelItems();

			var friendsHasGame = _appInject.ClientService.GetFriendsByGame(true);
			var friendsNotHasGame = _appInject.ClientService.GetFriendsByGame(false);

			_socialActivityPopup.SetGiftFriends(friendsHasGame);
			_socialActivityPopup.SetInviteFriends(friendsNotHasGame);
		}

		private void SocialActivity_LanmezaDownloadDataCompleted()
		{
			// A download can finish while this component is inactive; the lists are then rebuilt
			// by SetupFriends on the next show.
			if (!isActiveAndEnabled)
				return;

			SetupFriends();
		}

		private void InviteConfirmPopup_ConfirmInviteClicked(string userID)
		{
			_appInject.ConnectionService.CheckConnection(() =>
			{
				_appInject.ServerCommands.SocialInvite(userID,
					LanmezaService_SendInviteForUser_OnSuccess,
					(errorCode) =>
					{
						// On any server error the invite button is re-enabled; CantSendMoreInvites
						// gets its own dialog, and every other code gets the general error dialog.
						_socialActivityPopup.SetInvitePanelItemButtonEnable(userID, true);
						if (errorCode == Services.Network.ResponseStatus.CantSendMoreInvites)
						{
							_appInject.UIService.ShowInviteErrorDialog();
						}
						else
						{
							_appInject.UIService.ShowMessageErrorDialog();
						}
					});

				// The confirm popup is hidden right after the invite request is issued, without
				// waiting for the server reply.
				_appInject.UIService.Hide(_inviteConfirmPopup);
			}, () =>
			{
				_appInject.UIService.ShowNoInternetConnectionPopup();
			});
		}

		private void LanmezaService_SendInviteForUser_OnSuccess(Friend friend, Data.Rewards.Reward reward)
		{
			SocialPopupMediator_UpdateFriendState(friend);
			// After the state refresh, the invite button is set off for this friend whatever the
			// refreshed state says.
			_socialActivityPopup.SetInvitePanelItemButtonEnable(friend.Id, false);

			if (reward != null)
			{
				// The reward is claimed from the server first, and only the success callback shows
				// it; no failure handler is passed.
				_appInject.ServerCommands.SocialRewardClaim(reward.Id, delegate(List<Data.Rewards.Reward> list)
				{
					// CurrentReward holds the reward only around the ShowRewardPopup call and is
					// cleared right after it.
					_appInject.RewardModel.CurrentReward = reward;
					_appInject.UIService.ShowRewardPopup(RewardPopupTypes.Notification);
					_appInject.RewardModel.CurrentReward = null;
				}, null);
			}

			_appInject.AnalyticsService.LogDDNAInviteSent(friend);
			_appInject.AnalyticsService.LogDDNAPostSent(Services.Analytics.PostObjectsTypes.Invite);
		}

		private void LanmezaService_SendGiftForUser_OnSuccess(Friend friend, Data.Rewards.Reward socialReward)
		{
			SocialPopupMediator_UpdateFriendState(friend);
			// After the state refresh, the send-gift button is set enabled again.
			_socialActivityPopup.SetItemSendGiftButtonEnable(friend.Id, true);

			if (socialReward != null)
			{
				_appInject.ServerCommands.SocialRewardClaim(socialReward.Id, delegate(List<Data.Rewards.Reward> list)
				{
					_appInject.RewardModel.CurrentReward = socialReward;
					_appInject.UIService.ShowRewardPopup(RewardPopupTypes.Notification);
					_appInject.RewardModel.CurrentReward = null;
				}, null);
			}

			// Analytics needs a reward; when none is defined for GiftFromFriend, an empty one with
			// a blank virtual resource is used, so the gift event is still logged.
			var reward = _appInject.RewardModel.GetRewardByActionType(Data.Rewards.RewardForActionType.GiftFromFriend);
			if (reward == null)
			{
				reward = new Data.Rewards.Reward
				{
					Resource = new Data.Resources.VirtualResource()
				};
			}

			var gift = new Data.Gifts.Gift
			{
				Friend = friend,
				Reward = reward
			};
			_appInject.AnalyticsService.LogDDNAGiftsEvent("giftSent", gift);
			_appInject.AnalyticsService.LogDDNAPostSent(Services.Analytics.PostObjectsTypes.Gift);
		}

		private void LanmezaService_SendGiftForUser_OnFail(int errorCode)
		{
			// Only error code 12 leads to a dialog; for other codes the button re-enable done by
			// the caller is the only reaction.
			if (errorCode == 12)
			{
				_appInject.UIService.ShowMessageErrorDialog();
			}
		}

		private void AppContext_CurretTimeOfServer(long timeFromServer)
		{
			// The server stamp is converted before both times are passed to the friend model.
			timeFromServer = _appInject.TimeLifeController.UnixTimeStampConvert(timeFromServer);
			var clientTime = _appInject.TimeLifeController.GetCurrentTime();
			_appInject.FriendModel.UpdateTimeForFriends(clientTime, timeFromServer);
		}

		public void Update()
		{
			// Frame time is subtracted; once the countdown drops below zero it refreshes and
			// restarts at the full 60 seconds, so the overshoot of that frame is not carried over.
			_timeLeft -= Time.deltaTime;
			if (_timeLeft < 0)
			{
				SocialPopupMediator_TimerTick();
				_timeLeft = SecondsForUpdate;
			}
		}

		private void SocialPopupMediator_TimerTick()
		{
			// Friend timers are updated from the current client time before each friend's panel
			// item is recomputed.
			_appInject.FriendModel.UpdateTimeForFriends(_appInject.TimeLifeController.GetCurrentTime());
			foreach (var keyValuePair in _appInject.FriendModel.Friends)
			{
				SocialPopupMediator_UpdateFriendState(keyValuePair.Value);
			}
		}

		private void SocialPopupMediator_UpdateFriendState(Friend friend)
		{
			if (friend.HasGame)
			{
				//show lock to offer send gift
				if (friend.GiftTimestampClient > 0 && friend.GiftTimestampClient - _appInject.TimeLifeController.GetCurrentTime() > 0)
				{
					var dateTime = DateTime.MinValue;
					// The remaining milliseconds become a time of day after DateTime.MinValue:
					// 90000 ms left gives 00:01:30 for the countdown.
					dateTime = dateTime.AddMilliseconds(friend.GiftTimestampClient - _appInject.TimeLifeController.GetCurrentTime());
					_socialActivityPopup.SwitchGiftPanelItemSendGiftEnabled(friend.Id, false, dateTime);
				}
				else
				{
					// When the stamp is unset or has passed, gift sending is enabled with no
					// countdown.
					_socialActivityPopup.SwitchGiftPanelItemSendGiftEnabled(friend.Id, true, DateTime.MinValue);
				}
			}
			else
			{
				// Above the invite limit the button stays off; at or below the limit, it is on
				// only while the invite stamp is zero or negative.
				if (friend.InviteCount > ConstantStatic.SocialInviteLimit)
				{
					_socialActivityPopup.SetInvitePanelItemButtonEnable(friend.Id, false);
				}
				else
					_socialActivityPopup.SetInvitePanelItemButtonEnable(friend.Id, friend.IntiteTimestampClient <= 0);
			}
		}
	}
}
