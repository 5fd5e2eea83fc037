/*
 * Asks the player to rate the app, with three outcomes recorded through the player commands: close
 * stores the current time as the last showing, rate opens the store link and marks the app rated,
 * never marks rating declined. Each choice then hides the popup.
 */
using System;
using UnityEngine;

using Modules.App.View.UI.Popups;
using Modules.App.View.Mediators.Base;
using Modules.App.Services.Network.Data;

namespace Modules.App.View.Mediators.Popups
{
	public class RateUsPopupMediator : PopupViewMediator
	{
		#region Fields

		private RateUsPopup _rateUsPopup;

		/// <summary>
		/// Assigned on every Showing from the store-link constant, and read only by the rate
		/// handler.
		/// </summary>
		private string _redirectUrl;

		#endregion


		#region View lifecycle methods

		protected override void Activation()
		{
			// The explicit cast throws if the view is not a RateUsPopup.
			_rateUsPopup = (RateUsPopup)_view;

			_rateUsPopup.Showing += RateUsPopup_Showing;
			_rateUsPopup.Hiding += RateUsPopup_Hiding;
			_rateUsPopup.CloseButtonClicked += RateUsPopup_CloseClicked;
			_rateUsPopup.RateUsButtonClicked += RateUsPopup_RateUsClicked;
			_rateUsPopup.NeverButtonClicked += RateUsPopup_NeverClicked;
		}

		protected override void Deactivation()
		{
			_rateUsPopup.Showing -= RateUsPopup_Showing;
			_rateUsPopup.Hiding -= RateUsPopup_Hiding;
			_rateUsPopup.CloseButtonClicked -= RateUsPopup_CloseClicked;
			_rateUsPopup.RateUsButtonClicked -= RateUsPopup_RateUsClicked;
			_rateUsPopup.NeverButtonClicked -= RateUsPopup_NeverClicked;

			_rateUsPopup = null;
		}

		#endregion


		#region Event handlers

		private void RateUsPopup_Showing()
		{
			_appInject.SoundService.PlayOpenPopupSfx();

			_redirectUrl = ConstantStatic.GoogleStoreLink;
		}

		private void RateUsPopup_Hiding()
		{
			_appInject.SoundService.PlayClosePopupSfx();
		}

		private void RateUsPopup_CloseClicked()
		{
			_appInject.SoundService.PlayCloseClickSfx();
			// Uses the local clock from DateTime.Now rather than UTC for the stored showing date.
			_appInject.PlayerCommands.SetPreviousRateusShowingDate(DateTime.Now);
			_appInject.UIService.Hide(_rateUsPopup);
		}

		private void RateUsPopup_RateUsClicked()
		{
			_appInject.SoundService.PlayClickSfx();
			// The URL is opened before the player is marked as having rated, and both happen
			// before the popup hides.
			Application.OpenURL(_redirectUrl);
			_appInject.PlayerCommands.SetRateus();
			_appInject.UIService.Hide(_rateUsPopup);
		}

		private void RateUsPopup_NeverClicked()
		{
			_appInject.SoundService.PlayClickSfx();
			_appInject.PlayerCommands.SetCancleRateus();
			_appInject.UIService.Hide(_rateUsPopup);
		}

		#endregion
	}
}
