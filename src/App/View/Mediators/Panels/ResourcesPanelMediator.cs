/*
 * Binds the resources panel to the player's lives, coins and social points, and routes its buttons
 * to popups. Activation subscribes to the panel's own events. Showing the panel writes the current
 * counts and life timer into it, then subscribes to the player-change signals and to the client
 * service's timer event. Hiding removes those subscriptions, so live updates reach the panel only
 * between a show and a hide. Deactivation runs the hide handler first, so no model subscription is
 * left pointing at the panel reference it then clears.
 */
using System;
using Modules.App.Data.Users;
using Modules.App.Services.Const;
using Modules.App.View.Mediators.Base;
using Modules.App.View.UI.Panels;
using Modules.App.View.UI.Popups;

namespace Modules.App.View.Mediators.Panels
{
	public class ResourcesPanelMediator : PanelViewMediator
	{
		#region Private properties

		private ResourcesPanel _resourcesPanel;

		/// <summary>
		/// Read fresh on each access, so the next show picks up whichever player PlayerModel
		/// currently holds.
		/// </summary>
		private Player _currentPlayer
		{
			get { return _appInject.PlayerModel.CurrentPlayer; }
		}

		#endregion

		#region Protected properties

		protected override void Activation()
		{
			_resourcesPanel = (ResourcesPanel) _view;
			_resourcesPanel.Showing += ResourcesPanel_Showing;
			_resourcesPanel.Hided += ResourcesPanel_Hided;
			_resourcesPanel.AddLifesButtonClicked += ResourcesPanel_AddLifesClicked;
			_resourcesPanel.AddCoinsButtonClicked += ResourcesPanel_AddCoinsClicked;
			_resourcesPanel.AddSocialPointsButtonClicked += ResourcesPanel_AddSocialPointsClicked;
			_resourcesPanel.CoinsIconClicked += ResourcePanel_CoinsIconClicked;
		}
		
		protected override void Deactivation()
		{
			ResourcesPanel_Hided();
			_resourcesPanel.Showing -= ResourcesPanel_Showing;
			_resourcesPanel.Hided -= ResourcesPanel_Hided;
			_resourcesPanel.AddLifesButtonClicked -= ResourcesPanel_AddLifesClicked;
			_resourcesPanel.AddCoinsButtonClicked -= ResourcesPanel_AddCoinsClicked;
			_resourcesPanel.AddSocialPointsButtonClicked -= ResourcesPanel_AddSocialPointsClicked;
			_resourcesPanel.CoinsIconClicked -= ResourcePanel_CoinsIconClicked;
			_resourcesPanel = null;
		}

		#endregion

		#region Handlers

		private void ResourcesPanel_Showing()
		{
			// The add-lives button is enabled only while the player has no lives. Timer progress
			// is refreshed here so the label is current before the first timer event arrives.
			var hasLifes = _appInject.ClientService.HasLifes();
			var timer = _appInject.ClientService.UpdateTimerProgress();
			
			_resourcesPanel.SetLifesCount(_currentPlayer.Lifes);
			_resourcesPanel.SetNextLifeRestoringTime(GetTimerText(timer));
			_resourcesPanel.SetAddLifesButtonEnable(!hasLifes);
			_resourcesPanel.SetCoinsCount(_currentPlayer.Coins);
			_resourcesPanel.SetSocialPointsCount(_currentPlayer.SocialPoints);
			
			_appInject.PlayerLifesChangedSignal.AddListener(Player_LifesChanged);
			_appInject.PlayerCoinsChangedSignal.AddListener(Player_CoinsChanged);
			_appInject.PlayerSocialPointsChangedSignal.AddListener(Player_SocialPointsChanged);
			_appInject.ClientService.UpdateTimerOfLifes += UpdateTimerOfLife;
		}

		private void ResourcesPanel_Hided()
		{
			_appInject.PlayerLifesChangedSignal.RemoveListener(Player_LifesChanged);
			_appInject.PlayerCoinsChangedSignal.RemoveListener(Player_CoinsChanged);
			_appInject.PlayerSocialPointsChangedSignal.RemoveListener(Player_SocialPointsChanged);
			_appInject.ClientService.UpdateTimerOfLifes -= UpdateTimerOfLife;
		}
		
		private void ResourcesPanel_AddLifesClicked()
		{
			_appInject.SoundService.PlayClickSfx();
			_appInject.UIService.ShowGetLivesPopup();
		}

		private void ResourcesPanel_AddCoinsClicked()
		{
			_appInject.SoundService.PlayClickSfx();
			// The shop opens only if the connection check succeeds; otherwise the no-internet
			// popup is shown instead.
			_appInject.ConnectionService.CheckConnection(() =>
			{
				_appInject.UIService.ShowShopPopup();
			}, () =>
			{
				_appInject.UIService.ShowNoInternetConnectionPopup();
			});
		}
		
		private void ResourcesPanel_AddSocialPointsClicked()
		{
			_appInject.SoundService.PlayClickSfx();
			_appInject.ConnectionService.CheckConnection(() =>
			{
				// Even with internet, social activity needs a Lanmeza connection. Without one, the
				// connect popup opens with the NoLanmezaConnection variant.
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

		private void ResourcePanel_CoinsIconClicked()
		{
			// Tapping the coins icon is a hidden toggle for the cheats panel and does nothing when
			// cheats are unavailable.
			if (_appInject.CheatsCommands.IsCheatsAvailable())
			{
				_appInject.UIService.ToggleCheatsPanelVisibility();
			}
		}

		private void Player_LifesChanged(int lifesCount)
		{
			// Timer progress and the has-lives flag are re-read from the client service rather
			// than derived from lifesCount. The label and button are then refreshed the same way
			// as on show.
			var timer = _appInject.ClientService.UpdateTimerProgress();
			_resourcesPanel.SetLifesCount(lifesCount);
			_resourcesPanel.SetNextLifeRestoringTime(GetTimerText(timer));
			var hasLifes = _appInject.ClientService.HasLifes();
			_resourcesPanel.SetAddLifesButtonEnable(!hasLifes);
		}

		private void Player_CoinsChanged(int coinsCount)
		{
			_resourcesPanel.SetCoinsCount(coinsCount);
		}
		
		private void Player_SocialPointsChanged(int socialPointsCount)
		{
			_resourcesPanel.SetSocialPointsCount(socialPointsCount);
		}
		
		private void UpdateTimerOfLife(System.DateTime timer)
		{
			_resourcesPanel.SetNextLifeRestoringTime(GetTimerText(timer));
		}
		
		private string GetTimerText(DateTime timer)
		{
			// With full lives the label shows the localized full text and the timer is ignored.
			// Otherwise only the minutes and seconds of the DateTime are printed, so a timer of
			// 00:04:07 gives "04:07" and any hour part is dropped.
			var fullLifes = _appInject.ClientService.HasFullLifes();
			var text = fullLifes
				? _appInject.LocalizationService.Get(AppTexts.ResourceLife_LabelFull)
				: string.Format("{0:mm:ss}", timer);

			return text;
		}
		
		#endregion
	}
}
