/*
 * Mediates the popup of friends beaten on the current level and lets the player brag to them
 * through LanmezaCommands, one at a time or all at once. A single share disables that row's button
 * until the send reports back: success prunes the friend from InGameModel and from the popup,
 * while failure re-enables the button and shows an error. Share-all fires a send for each friend,
 * logs one analytics event and closes the popup.
 */
using Modules.App.Data.Users;
using Modules.App.Services.Analytics;
using Modules.App.View.Mediators.Base;
using Modules.App.View.UI.Popups;

namespace Modules.App.View.Mediators.Popups
{
	public class BeatedFriendsPopupMediator : PopupViewMediator
	{
		#region Private properties

		private BeatedFriendsPopup _beatedFriendsPopup;

		/// <summary>
		/// Guards share-all so it runs once per showing; it is cleared in the show handler.
		/// </summary>
		private bool _shareAllClicked;
		
		#endregion

		#region Protected properties

		protected override void Activation()
		{
			_beatedFriendsPopup = (BeatedFriendsPopup) _view;
			_beatedFriendsPopup.Showing += BeatedFriendsPopup_Showing;
			_beatedFriendsPopup.Hiding += BeatedFriendsPopup_Hiding;
			_beatedFriendsPopup.ShareButtonClicked += BeatedFriendsPopup_ShareClicked;
			_beatedFriendsPopup.ShareAllButtonClicked += BeatedFriendsPopup_ShareAllClicked;
			_beatedFriendsPopup.CloseButtonClicked += BeatedFriendsPopup_CloseClicked;
		}

		protected override void Deactivation()
		{
			_beatedFriendsPopup.Showing -= BeatedFriendsPopup_Showing;
			_beatedFriendsPopup.Hiding -= BeatedFriendsPopup_Hiding;
			_beatedFriendsPopup.ShareButtonClicked -= BeatedFriendsPopup_ShareClicked;
			_beatedFriendsPopup.ShareAllButtonClicked -= BeatedFriendsPopup_ShareAllClicked;
			_beatedFriendsPopup.CloseButtonClicked -= BeatedFriendsPopup_CloseClicked;

			_beatedFriendsPopup = null;
		}

		#endregion

		#region Handlers

		private void BeatedFriendsPopup_Showing()
		{
			_appInject.SoundService.PlayOpenPopupSfx();
			_shareAllClicked = false;
			Setup();
		}

		private void BeatedFriendsPopup_Hiding()
		{
			_appInject.SoundService.PlayClosePopupSfx();
		}
		
		private void BeatedFriendsPopup_CloseClicked()
		{
			_appInject.SoundService.PlayCloseClickSfx();
			_appInject.UIService.Hide(_beatedFriendsPopup);
		}
		
		private void BeatedFriendsPopup_ShareClicked(string userId)
		{
			_appInject.SoundService.PlayClickSfx();
			// Disabled first so the row stays inert while the send is pending. The success
			// callback removes the row and the error callback re-enables it.
			_beatedFriendsPopup.SetBeatedFriendsPanelItemShareButtonInteractable(userId, false);
			_appInject.LanmezaCommands.SendBragsBeatForUser(userId, _appInject.InGameModel.LevelNumber, Lanmeza_SendBragsBeatForUserSuccess, errorCode =>
			{
				_beatedFriendsPopup.SetBeatedFriendsPanelItemShareButtonInteractable(userId, true);
				_appInject.UIService.ShowMessageErrorDialog();
			});
		}
		
		private void BeatedFriendsPopup_ShareAllClicked()
		{
			_appInject.SoundService.PlayClickSfx();

			// A second tap in the same showing still plays the click sound but sends nothing.
			if (_shareAllClicked)
			{
				return;
			}

			_shareAllClicked = true;
			var beatedFriends = _appInject.InGameModel.BeatedFriends;
			var levelNumber = _appInject.InGameModel.LevelNumber;
			var numberErrorBlock = 0;
			foreach (var friend in beatedFriends)
			{
				// No success callback is passed, so friends sent this way stay in
				// InGameModel.BeatedFriends. Only error code 12, marked as a block by the user, is
				// counted.
				_appInject.LanmezaCommands.SendBragsBeatForUser(friend.Id, levelNumber, null, errorCode =>
				{
					if (errorCode == 12)  // error block by user
					{
						numberErrorBlock++;
					}
				});
			}
			
			// One Brag post is logged for the whole batch, not one per friend.
			_appInject.AnalyticsService.LogDDNAPostSent(PostObjectsTypes.Brag);

			if (numberErrorBlock > 0)
			{
				_appInject.UIService.ShowMessageErrorDialog();
			}

			_appInject.UIService.Hide(_beatedFriendsPopup);
		}
		
		private void Setup()
		{
			_beatedFriendsPopup.ResetAllBeatedFriendsPanelItems();
			
			var beatedFriends = _appInject.InGameModel.BeatedFriends;
			_beatedFriendsPopup.SetBeatedFriends(beatedFriends);
		}

		private void Lanmeza_SendBragsBeatForUserSuccess(Friend friend)
		{
			// The friend is found with IndexOf and removed, and the list is assigned back to the
			// model. Once the list is empty, the popup closes itself.
			var beatedFriends = _appInject.InGameModel.BeatedFriends;
			var index = beatedFriends.IndexOf(friend);
			beatedFriends.RemoveAt(index);
			_appInject.InGameModel.BeatedFriends = beatedFriends;
			_beatedFriendsPopup.SetBeatedFriendsPanelItemShareButtonInteractable(friend.Id, true);
			_beatedFriendsPopup.RemoveBeatedFriendsPanelItem(friend.Id);
			
			_appInject.AnalyticsService.LogDDNAPostSent(PostObjectsTypes.Brag);

			if (beatedFriends.Count == 0)
			{
				_appInject.UIService.Hide(_beatedFriendsPopup);
			}
		}
		
		#endregion
	}
}
