/*
 * Base row for the friends lists. Setup fills in the avatar, the name and the user id that
 * subclasses send with their click events, and SetName also picks one of two serialized fonts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using EnhancedUI.EnhancedScroller;
using Modules.App.Services.Localization;

namespace Modules.App.View.UI.Panels.PopupsPanels.Base
{
    public class PanelItemBase : EnhancedScrollerCellView
    {
        [SerializeField] Image _avatarImage;
        [SerializeField] Text _nameText;

        [SerializeField] Font _defaultFont;
        [SerializeField] Font _font;

        protected string _userID;

        public string UserID
        {
            get { return _userID; }
        }

        public void Setup(Sprite avatarIcon, string nameString, string userID)
        {
            SetAvatar(avatarIcon);
            SetName(nameString);
            SetUserID(userID);
        }

        public void SetUserID(string userID)
        {
            _userID = userID;
        }

        public void SetAvatar(Sprite avatarIcon)
        {
            _avatarImage.sprite = avatarIcon;
        }

        public void SetName(string nameString)
        {
            string name = nameString;
            // _font is used when LocalizationService.IsSupportedName accepts the name; otherwise
            // _defaultFont is used.
            if (LocalizationService.IsSupportedName(name))
            {
                _nameText.font = _font;
            }
            else
            {
                _nameText.font = _defaultFont;
            }

            // Each space starts a new line, so "First Last" is shown on two lines; nameString must
            // not be null because Replace is called on it.
            _nameText.text = name.Replace(" ", "\n");
        }
    }
}
