/*
 * Mediates the lobby window. Activation subscribes to window events and sets the settings panel to
 * the lobby type once, and Deactivation undoes both. Each show gates the resources, settings and
 * social panels on completion of the hard tutorial category and refreshes the incoming gift count.
 * Hiding hides the resources and settings panels. The message and social buttons run a connection
 * check first.
 */
namespace Modules.App.View.Mediators.Windows
{
	using Modules.App.Data.Tutorial;
	using Modules.App.View.Mediators.Base;
	using Modules.App.View.UI.Panels;
	using Modules.App.View.UI.Popups;
	using Modules.App.View.UI.Windows;


	public class LobbyWindowMediator : WindowViewMediator
	{
		private LobbyWindow _lobbyWindow;
		private SettingsPanel _settingsPanel;


		public LobbyWindowMediator()
		{
		}

		protected override void Activation()
		{
			_lobbyWindow = (LobbyWindow)_view;

			_lobbyWindow.Showing += LobbyWindow_Showing;
			_lobbyWindow.Hided += LobbyWindow_Hided;

			_lobbyWindow.MessageButtonClicked += LobbyWindow_MessageClicked;
			_lobbyWindow.SocialPointsButtonClicked += LobbyWindow_SocialPointsClicked;
			_lobbyWindow.DailyBonusButtonClicked += LobbyWindow_DailyBonusClicked;

			_settingsPanel = _lobbyWindow.SettingsPanel;
			// The settings panel type is configured once per activation, not on each show.
			_settingsPanel.Setup(SettingsPanelType.LobbySettings);
		}

		protected override void Deactivation()
		{
			_settingsPanel = null;

			_lobbyWindow.Showing -= LobbyWindow_Showing;
			_lobbyWindow.Hided -= LobbyWindow_Hided;

			_lobbyWindow.MessageButtonClicked -= LobbyWindow_MessageClicked;
			_lobbyWindow.SocialPointsButtonClicked -= LobbyWindow_SocialPointsClicked;
			_lobbyWindow.DailyBonusButtonClicked -= LobbyWindow_DailyBonusClicked;

			_lobbyWindow = null;
		}

		private void LobbyWindow_Showing()
		{
			// If the hard tutorial category is incomplete, the resources panel is neither set up
			// nor shown here, and the settings and social panels are turned off.
			if (_appInject.TutorialCommands.IsTutorialCompleteByCategory(TutorialCategoryType.Hard))
			{
				_appInject.UIService.ResourcesPanel.SetupPanels(true, true, true);
				_appInject.UIService.Show(_appInject.UIService.ResourcesPanel);
				_lobbyWindow.SetSettingsPanelActive(true);
				_lobbyWindow.SetSocialPanelActive(true);
			}
			else
			{
				_lobbyWindow.SetSettingsPanelActive(false);
				_lobbyWindow.SetSocialPanelActive(false);
			}
			// The gift count is refreshed in both branches.
			_lobbyWindow.SetMessagesCount(_appInject.GiftsModel.IncomingGiftsCount);
		}

		private void LobbyWindow_Hided()
		{
			// The resources panel is hidden here even if the incomplete-tutorial branch never
			// showed it.
			_appInject.UIService.Hide(_appInject.UIService.ResourcesPanel);
			_lobbyWindow.HideSettingsPanel();
		}

		private void LobbyWindow_MessageClicked()
		{
			_appInject.SoundService.PlayClickSfx();
			// The first callback opens the inbox. The second callback shows the no-internet popup.
			_appInject.ConnectionService.CheckConnection(() =>
			{
				_appInject.UIService.ShowInboxMessagesPopup();
			}, () =>
			{
				_appInject.UIService.ShowNoInternetConnectionPopup();
			});
		}

		private void LobbyWindow_SocialPointsClicked()
		{
			_appInject.SoundService.PlayClickSfx();
			_appInject.ConnectionService.CheckConnection(() =>
			{
				// Without a Lanmeza link the connect popup shows instead of the social popup.
				if (!_appInject.LanmezaCommands.IsLanmezaConnected())
				{
					_appInject.UIService.ShowLanmezaConnectPopup(LanmezaConnectPopupType.NoLanmezaConnection);
				}
				else
				{
					_appInject.UIService.ShowSocialActivityPopup();
				}
			}, () =>
			{
				_appInject.UIService.ShowNoInternetConnectionPopup();
			});
		}

		/// <summary>
		/// Only plays the click sound; no popup is opened.
		/// </summary>
		private void LobbyWindow_DailyBonusClicked()
		{
			_appInject.SoundService.PlayClickSfx();
		}
	}
}
