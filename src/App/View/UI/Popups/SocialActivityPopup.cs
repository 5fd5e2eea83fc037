/*
 * Holds a social points progress bar and a tabbed panel of invite and gift friend lists, and keeps
 * track of which tab type is active. Setup or SwitchPanels stores a type and tells the tabs panel
 * to show it, and the parameterless Setup reuses the stored or inspector-set type. Per-friend
 * updates go to the tabs panel by user ID. The panel's invite, send-gift and tab-switch clicks are
 * passed on as events of this popup, alongside the close and fader clicks that arrive through the
 * public handlers.
 */
namespace Modules.App.View.UI.Popups
{
    using Modules.App.Data.Users;
    using Modules.App.View.UI.Base;
    using Modules.App.View.UI.Panels.PopupsPanels.SocialActivity;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class SocialActivityPopup : UIPopupView
    {
        [SerializeField]
        private SocialPointsProgressPanel _socialPointsProgressPanel;

        [SerializeField]
        private TabsPanel _tabsPanel;

        /// <summary>
        /// Because this field is serialized, its inspector value is the starting tab before any
        /// Setup call; after that, Setup, SwitchPanels and tab clicks overwrite it.
        /// </summary>
        [SerializeField]
        private SocialActivityPopupType _socialActivityPopupType;

        public event System.Action CloseButtonClicked;

        public event System.Action FaderButtonClicked;

        public event System.Action<string> InviteButtonClicked;

        public event System.Action<string> SendGiftButtonClicked;

        public event System.Action<SocialActivityPopupType> SwitchPopupTypeButtonClicked;

        public SocialActivityPopupType SocialActivityPopupType
        {
            get
            {
                return this._socialActivityPopupType;
            }
        }

        protected override void Initialize ()
        {
            base.Initialize ();

            // Each of these three subscriptions has a matching removal in Release. An event added
            // here without a removal there would leave the tabs panel referencing this popup after
            // release.
            this._tabsPanel.InviteButtonClicked += this.OnInviteClicked;
            this._tabsPanel.SendGiftButtonClicked += this.OnSendGiftClicked;
            this._tabsPanel.SwitchPopupTypeButtonClicked += this.OnSwitchPopupTypeClicked;
        }

        protected override void Release ()
        {
            this._tabsPanel.InviteButtonClicked -= this.OnInviteClicked;
            this._tabsPanel.SendGiftButtonClicked -= this.OnSendGiftClicked;
            this._tabsPanel.SwitchPopupTypeButtonClicked -= this.OnSwitchPopupTypeClicked;

            base.Release ();
        }

        public void Setup (SocialActivityPopupType socialActivityPopupType)
        {
            this._socialActivityPopupType = socialActivityPopupType;

            this._tabsPanel.SwitchPanels (this._socialActivityPopupType);
        }

        /// <summary>
        /// Shows whichever type is stored: the serialized default, unless an earlier call or a tab
        /// click has changed it.
        /// </summary>
        public void Setup ()
        {
            this._tabsPanel.SwitchPanels (this._socialActivityPopupType);
        }

        /// <summary>
        /// Behaves the same as Setup with a type argument: it stores the type first and then
        /// switches, so the SocialActivityPopupType property matches what the tabs panel shows.
        /// </summary>
        public void SwitchPanels (SocialActivityPopupType invitesPopupType)
        {
            this._socialActivityPopupType = invitesPopupType;

            this._tabsPanel.SwitchPanels (this._socialActivityPopupType);
        }

        public void SetMessageText (string message)
        {
            this._tabsPanel.SetMessageText (message);
        }

        public void SetMessageValue (int messageValue)
        {
            this._tabsPanel.SetMessageValue (messageValue);
        }

        /// <summary>
        /// The invite and gift lists are filled separately, each from its own friend list, and the
        /// item methods below address entries by user ID within the matching list.
        /// </summary>
        public void SetInviteFriends (List<Friend> friends)
        {
            this._tabsPanel.SetInviteFriends (friends);
        }

        public void ResetAllInvitePanelItems ()
        {
            this._tabsPanel.ResetAllInvitePanelItems ();
        }

        public void RemoveInvitePanelItem (string userID)
        {
            this._tabsPanel.RemoveInvitePanelItem (userID);
        }

        public void SetInvitePanelItemAvatar (string userID, Sprite avatarIcon)
        {
            this._tabsPanel.SetInvitePanelItemAvatar (userID, avatarIcon);
        }

        public void SetInvitePanelItemName (string userID, string nameString)
        {
            this._tabsPanel.SetInvitePanelItemName (userID, nameString);
        }

        public void SetInvitePanelItemButtonEnable (string userID, bool isEnable)
        {
            this._tabsPanel.SetInvitePanelItemButtonEnable (userID, isEnable);
        }

        public void SetGiftFriends (List<Friend> friends)
        {
            this._tabsPanel.SetGiftFriends (friends);
        }

        public void ResetAllGiftPanelItems ()
        {
            this._tabsPanel.ResetAllGiftPanelItems ();
        }

        public void RemoveGiftPanelItem (string userID)
        {
            this._tabsPanel.RemoveGiftPanelItem (userID);
        }

        public void SetGiftPanelItemAvatar (string userID, Sprite avatarIcon)
        {
            this._tabsPanel.SetGiftPanelItemAvatar (userID, avatarIcon);
        }

        public void SetGiftPanelItemName (string userID, string nameString)
        {
            this._tabsPanel.SetGiftPanelItemName (userID, nameString);
        }

        public void SetGiftPanelItemNextGiftTimerValue (string userID, DateTime time)
        {
            this._tabsPanel.SetGiftPanelItemNextGiftTimerValue (userID, time);
        }

        /// <summary>
        /// Takes a time together with the on/off flag, unlike SetItemSendGiftButtonEnable below,
        /// which changes only the button's enabled state.
        /// </summary>
        public void SwitchGiftPanelItemSendGiftEnabled (string userID, bool isActive, DateTime time)
        {
            this._tabsPanel.SwitchGiftPanelItemSendGiftEnabled (userID, isActive, time);
        }

        public void SetItemSendGiftButtonEnable (string userID, bool isEnable)
        {
            this._tabsPanel.SetItemSendGiftButtonEnable (userID, isEnable);
        }

        /// <summary>
        /// Configures the bar with its thresholds before setting the amount, so the amount is
        /// placed against the new thresholds. For example, thresholds {10, 20, 30} with
        /// currentAmount 15 first give the panel three thresholds and then set 15.
        /// </summary>
        public void SetupSocialPointsProgressBarPanel (int[] needGiftsSPAmount, int currentAmount)
        {
            this._socialPointsProgressPanel.Setup (needGiftsSPAmount);
            this._socialPointsProgressPanel.SetSocialPointsAmountToProgressBar (currentAmount);
        }

        /// <summary>
        /// Updates only the amount and keeps the thresholds from the last
        /// SetupSocialPointsProgressBarPanel call.
        /// </summary>
        public void SetSocialPointsAmountToProgressBar (int spAmount)
        {
            this._socialPointsProgressPanel.SetSocialPointsAmountToProgressBar (spAmount);
        }

        public void OnCloseButtonClicked ()
        {
            this.OnCloseClicked ();
        }

        public void OnFaderButtonClicked ()
        {
            this.OnFaderClicked ();
        }

        private void OnInviteClicked (string userID)
        {
            if (this.InviteButtonClicked != null) {
                this.InviteButtonClicked (userID);
            }
        }

        private void OnSendGiftClicked (string userID)
        {
            if (this.SendGiftButtonClicked != null) {
                this.SendGiftButtonClicked (userID);
            }
        }

        /// <summary>
        /// Stores the new type before raising the event, so a subscriber that reads
        /// SocialActivityPopupType sees the tab just chosen. This handler does not call the tabs
        /// panel's SwitchPanels itself.
        /// </summary>
        private void OnSwitchPopupTypeClicked (SocialActivityPopupType socialActivityPopupType)
        {
            this._socialActivityPopupType = socialActivityPopupType;

            if (this.SwitchPopupTypeButtonClicked != null) {
                this.SwitchPopupTypeButtonClicked (socialActivityPopupType);
            }
        }

        private void OnCloseClicked ()
        {
            if (this.CloseButtonClicked != null) {
                this.CloseButtonClicked ();
            }
        }

        private void OnFaderClicked ()
        {
            if (this.FaderButtonClicked != null) {
                this.FaderButtonClicked ();
            }
        }
    }
}
