/*
 * One inbox row for the scroller. It shows a friend's avatar and name from a gift and remembers
 * the gift's ID. When its accept handler runs, it raises AcceptButtonClicked with that ID. The
 * name font is chosen by LocalizationService.IsSupportedName. The accept button's interactable
 * state is controlled from outside through MessagesPanel.
 */
using Modules.App.Services.Localization;
using Modules.App.View.UI.Base;
using System;
using EnhancedUI.EnhancedScroller;
using Modules.App.Data.Gifts;
using UnityEngine;
using UnityEngine.UI;

namespace Modules.App.View.UI.Panels.PopupsPanels.Inbox
{
    public class MessagesPanelItem : EnhancedScrollerCellView
    {
        #region Action events

        public event Action<string> AcceptButtonClicked;

        #endregion

        #region View variables

        [SerializeField]
        private Image _avatarImage;

        [SerializeField]
        private Text _nameText;

        [SerializeField]
        private Button _acceptButton;

        [SerializeField]
        private Font _defaultFont;

        [SerializeField]
        private Font _font;

        #endregion

        #region Variables

        /// <summary>
        /// Identifies the row in MessagesPanel lookups and is sent with every accept event. It
        /// stays null until Setup or SetGiftID runs.
        /// </summary>
        private string _giftID;

        #endregion

        #region Properties

        public string GiftID
        {
            get
            {
                return _giftID;
            }
        }

        #endregion

        public void Setup(Gift gift)
        {
            Setup(gift.Friend.Avatar, gift.Friend.Name, gift.Id);
        }

        public void Setup(Sprite avatarIcon, string nameString, string giftID)
        {
            SetAvatar(avatarIcon);
            SetName(nameString);
            // Only the ID affects lookups and events; the avatar and name are visual.
            SetGiftID(giftID);
        }

        public void SetGiftID(string giftID)
        {
            _giftID = giftID;
        }

        public void SetAcceptButtonInteractable(bool isInteractable)
        {
            _acceptButton.interactable = isInteractable;
        }

        public void SetAvatar(Sprite avatarIcon)
        {
            // Unlike the leaderboard row, this image keeps its layout size instead of resizing to
            // the sprite.
            _avatarImage.sprite = avatarIcon;
        }

        public void SetName(string nameString)
        {
            // The font is set before the text: accepted names use _font, all others use
            // _defaultFont.
            if (LocalizationService.IsSupportedName(nameString))
            {
                _nameText.font = _font;
            }
            else
            {
                _nameText.font = _defaultFont;
            }

            _nameText.text = nameString;
        }

        #region Actions
        public void OnAcceptButtonClicked()
        {
            OnAcceptClicked();
        }

        private void OnAcceptClicked()
        {
            // With no subscribers the click has no effect.
            if (AcceptButtonClicked != null)
            {
                AcceptButtonClicked(_giftID);
            }
        }
        #endregion
    }
}
