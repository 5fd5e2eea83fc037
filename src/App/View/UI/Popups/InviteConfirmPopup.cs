/*
 * Shows a popup that confirms an invite, holding a user id that it returns with the confirm event.
 * SetUserID has to be called before confirming; otherwise the event carries null, the field's
 * default. Close and fader clicks raise plain events.
 */
using System;
using Modules.App.View.UI.Base;

namespace Modules.App.View.UI.Popups
{
	public class InviteConfirmPopup : UIPopupView
	{
		private string _userID;

		/// <summary>
		/// Close popup.
		/// </summary>
		public event Action CloseButtonClicked;

		/// <summary>
		/// Close popup.
		/// </summary>
		public event Action FaderButtonClicked;

		/// <summary>
		/// Confirm invite.
		/// </summary>
		public event Action<string> ConfirmInviteButtonClicked;

		public InviteConfirmPopup() : base()
		{
		}

		public string UserID
		{
			get
			{
				return _userID;
			}
		}

		public void SetUserID(string userID)
		{
			_userID = userID;
		}

		//Be called from inspector.
		public void OnCloseButtonClicked()
		{
			this.OnCloseClicked();
		}

		public void OnFaderButtonClicked()
		{
			this.OnFaderClicked();
		}

		public void OnConfirmInviteButtonClicked()
		{
			this.OnConfirmInviteClicked();
		}

		private void OnConfirmInviteClicked()
		{
			// Passes the stored id, not a value taken from the click itself.
			if (this.ConfirmInviteButtonClicked != null)
				this.ConfirmInviteButtonClicked(_userID);
		}

		private void OnCloseClicked()
		{
			if (this.CloseButtonClicked != null)
				this.CloseButtonClicked();
		}

		private void OnFaderClicked()
		{
			if (this.FaderButtonClicked != null)
				this.FaderButtonClicked();
		}
	}
}
