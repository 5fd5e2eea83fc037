/*
 * Mediates the popup that lists beaten friends to ask. On show it plays the open sound and
 * rebuilds the list from InGameModel; on hide it plays the close sound. The close button hides the
 * popup through UIService. Asking a friend plays a click and disables that friend's ask button.
 */
using Modules.App.Data.Users;
using Modules.App.Services.Analytics;
using Modules.App.View.Mediators.Base;
using Modules.App.View.UI.Popups;

namespace Modules.App.View.Mediators.Popups
{
	public class AskFriendsPopupMediator : PopupViewMediator
	{
		#region Private properties

		private AskFriendsPopup _askFriendsPopup;

		#endregion

		#region Protected properties

		protected override void Activation()
		{
			_askFriendsPopup = (AskFriendsPopup) _view;
			_askFriendsPopup.Showing += AskFriendsPopup_Showing;
			_askFriendsPopup.Hiding += AskFriendsPopup_Hiding;
			_askFriendsPopup.AskButtonClicked += AskFriendsPopup_AskClicked;
			_askFriendsPopup.CloseButtonClicked += AskFriendsPopup_CloseClicked;
		}

		protected override void Deactivation()
		{
			_askFriendsPopup.Showing -= AskFriendsPopup_Showing;
			_askFriendsPopup.Hiding -= AskFriendsPopup_Hiding;
			_askFriendsPopup.AskButtonClicked -= AskFriendsPopup_AskClicked;
			_askFriendsPopup.CloseButtonClicked -= AskFriendsPopup_CloseClicked;

			_askFriendsPopup = null;
		}

		#endregion

		#region Handlers

		private void AskFriendsPopup_Showing()
		{
			_appInject.SoundService.PlayOpenPopupSfx();
			Setup();
		}

		private void AskFriendsPopup_Hiding()
		{
			_appInject.SoundService.PlayClosePopupSfx();
		}

		private void AskFriendsPopup_CloseClicked()
		{
			_appInject.SoundService.PlayCloseClickSfx();
			_appInject.UIService.Hide(_askFriendsPopup);
		}
		
		private void AskFriendsPopup_AskClicked(string userId)
		{
			_appInject.SoundService.PlayClickSfx();
			// The button is looked up by the user id passed with the click, so only that friend's
			// row is affected.
			_askFriendsPopup.SetAskFriendsPanelItemButtonInteractable(userId, false);
		}

		private void Setup()
		{
			// Items are reset before the list is set, so the popup is rebuilt from the current
			// BeatedFriends each time it opens.
			_askFriendsPopup.ResetAllPanelItems();
			
			var beatedFriends = _appInject.InGameModel.BeatedFriends;
			_askFriendsPopup.SetAskFriends(beatedFriends);
		}

		private void Lanmeza_SendBragsBeatForUserSuccess(Friend friend)
		{
			var beatedFriends = _appInject.InGameModel.BeatedFriends;
			var index = beatedFriends.IndexOf(friend);
			beatedFriends.RemoveAt(index);
			_appInject.InGameModel.BeatedFriends = beatedFriends;
			
			_askFriendsPopup.SetAskFriendsPanelItemButtonInteractable(friend.Id, true);
			_askFriendsPopup.RemovePanelItem(friend.Id);
			
			_appInject.AnalyticsService.LogDDNAPostSent(PostObjectsTypes.Brag);

			if (beatedFriends.Count == 0)
			{
				_appInject.UIService.Hide(_askFriendsPopup);
			}
		}
		
		#endregion
	}
}
