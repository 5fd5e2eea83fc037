/*
 * Shows a new-record popup whose visible content is delegated to a ContentPanel. The popup stores
 * a NewRecordPopupType through SetType, and that stored type is passed to the panel when the
 * content is set up, so SetType has to run before Setup or SetupContentPanel. Close, fader and
 * share clicks come in through public methods and are re-raised as C# events. The More click
 * instead comes from the panel's own event, which is subscribed in Initialize and unsubscribed in
 * Release.
 */
using System;
using UnityEngine;
using Modules.App.View.UI.Base;
using Modules.App.View.UI.Panels.PopupsPanels.NewRecord;

namespace Modules.App.View.UI.Popups
{
    public class NewRecordPopup : UIPopupView
    {
        #region Public typedef

        /// <summary>
        /// Each event is raised only after a null check, so clicks with no subscriber are silently
        /// ignored.
        /// </summary>
        public event Action CloseButtonClicked;
        public event Action FaderButtonClicked;
        public event Action ShareButtonClicked;
        public event Action MoreButtonClicked;

        #endregion

        #region Inspector variables

        [SerializeField] private ContentPanel _contentPanel = null;

        #endregion

        #region Privare variables

        /// <summary>
        /// Holds the enum's default value until SetType is called, and SetupContentPanel passes
        /// whatever value is held at that moment.
        /// </summary>
        private NewRecordPopupType _newRecordPopupType;

        #endregion

        #region Properties

        public NewRecordPopupType NewRecordPopupType { get { return _newRecordPopupType; } }

        #endregion


        #region Unity methods

        /// <summary>
        /// Subscribes after base.Initialize so that panel More clicks are forwarded as
        /// MoreButtonClicked for the popup's lifetime.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            _contentPanel.MoreButtonClicked += OnMoreClicked;
        }

        /// <summary>
        /// Unsubscribes before base.Release, the reverse of Initialize, so the panel no longer
        /// holds a handler into this popup once it is released.
        /// </summary>
        protected override void Release()
        {
            _contentPanel.MoreButtonClicked -= OnMoreClicked;

            base.Release();
        }

        #endregion
        #region Public methods

        /// <summary>
        /// Only stores the type; nothing on screen changes until SetupContentPanel or Setup runs.
        /// </summary>
        public void SetType(NewRecordPopupType newRecordPopupType)
        {
            _newRecordPopupType = newRecordPopupType;
        }

        /// <summary>
        /// Runs three steps in order: the panel layout for the stored type, then the avatars, names
        /// and message, then the friend count. Omitting the last argument shows 0 beaten friends.
        /// </summary>
        public void Setup(Sprite playerAvatarSprite,
                          string playerName,
                          Sprite friendAvatarSprite,
                          string friendName,
                          string firstMessagePart,
                          string secondMessagePart,
                          int beatedFriendsAmount = 0)
        {
            SetupContentPanel();
            SetupInfoPanel(playerAvatarSprite, playerName, friendAvatarSprite, friendName, firstMessagePart, secondMessagePart);
            SetBeatedFriendsAmount(beatedFriendsAmount);
        }

        public void SetupContentPanel()
        {
            _contentPanel.Setup(_newRecordPopupType);
        }

        public void SetupInfoPanel(Sprite playerAvatarSprite,
                                   string playerName,
                                   Sprite friendAvatarSprite,
                                   string friendName,
                                   string firstPart,
                                   string secondPart)
        {
            _contentPanel.SetupInfoPanel(playerAvatarSprite, playerName, friendAvatarSprite, friendName, firstPart, secondPart);
        }

        public void SetupPlayerInfo(Sprite avatarSprite, string playerName)
        {
            _contentPanel.SetupPlayerInfo(avatarSprite, playerName);
        }

        public void SetupFriendInfo(Sprite avatarSprite, string playerName)
        {
            _contentPanel.SetupFriendInfo(avatarSprite, playerName);
        }

        /// <summary>
        /// Unlike SetupInfoPanel, this passes the player name along with the two message parts,
        /// letting the panel build the message text on its own.
        /// </summary>
        public void SetMessageText(string firstPart, string secondPart, string playerName)
        {
            _contentPanel.SetMessageText(firstPart, secondPart, playerName);
        }

        public void SetBeatedFriendsAmount(int amount)
        {
            _contentPanel.SetBeatedFriendsAmount(amount);
        }

        public void SetAdditioanlInfoPanelActive(bool isActive)
        {
            _contentPanel.SetAdditioanlInfoPanelActive(isActive);
        }

        /// <summary>
        /// Public entry point for the close button, which raises CloseButtonClicked.
        /// </summary>
        public void OnCloseButtonClicked()
        {
            OnCloseClicked();
        }

        public void OnFaderButtonClicked()
        {
            OnFaderClicked();
        }

        public void OnShareButtonClicked()
        {
            OnShareClicked();
        }

        #endregion
        #region Private methods

        private void OnShareClicked()
        {
            if (ShareButtonClicked != null)
            {
                ShareButtonClicked();
            }
        }

        /// <summary>
        /// Handler attached to the panel's MoreButtonClicked in Initialize, which re-raises the
        /// click as this popup's MoreButtonClicked.
        /// </summary>
        private void OnMoreClicked()
        {
            if (MoreButtonClicked != null)
            {
                MoreButtonClicked();
            }
        }

        private void OnCloseClicked()
        {
            if (CloseButtonClicked != null)
            {
                CloseButtonClicked();
            }
        }

        private void OnFaderClicked()
        {
            if (FaderButtonClicked != null)
            {
                FaderButtonClicked();
            }
        }

        #endregion
    }
}
