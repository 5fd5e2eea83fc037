/*
 * Shows the player and a friend side by side, each with an avatar and a name, plus a message built
 * around the friend's name. Both names choose their font using LocalizationService.IsSupportedName
 * and fall back to the default font.
 */
using Modules.App.Services.Localization;
using Modules.App.View.UI.Base;
using UnityEngine;
using UnityEngine.UI;

namespace Modules.App.View.UI.Panels.PopupsPanels.NewRecord
{
    public class InfoPanel : UIPanelView
    {
        [SerializeField]
        private Image _playerAvatarImage;

        [SerializeField]
        private Text _playerNameText;

        [SerializeField]
        private Image _friendAvatarImage;

        [SerializeField]
        private Text _friendNameText;

        [SerializeField]
        private Text _messageText;

        [SerializeField]
        private Font _defaultFont;

        [SerializeField]
        private Font _font;

        public void Setup(Sprite playerAvatarSprite, string playerName, Sprite friendAvatarSprite, string friendName, string firstPart, string secondPart)
        {
            SetupPlayer(playerAvatarSprite, playerName);
            SetupFriend(friendAvatarSprite, friendName);
            SetMessageText(firstPart, secondPart, friendName);
        }

        public void SetupPlayer(Sprite avatarSprite, string playerName)
        {
            // The font is chosen before the text is set; names accepted by the service get _font.
            if (LocalizationService.IsSupportedName(playerName))
            {
                _playerNameText.font = _font;
            }
            else
            {
                _playerNameText.font = _defaultFont;
            }

            // The avatar image keeps its layout size and is not resized to the sprite.
            _playerAvatarImage.sprite = avatarSprite;
            _playerNameText.text = playerName;
        }

        public void SetupFriend(Sprite avatarSprite, string friendName)
        {
            if (LocalizationService.IsSupportedName(friendName))
            {
                _friendNameText.font = _font;
            }
            else
            {
                _friendNameText.font = _defaultFont;
            }

            _friendAvatarImage.sprite = avatarSprite;
            _friendNameText.text = friendName;
        }

        public void SetMessageText(string firstPart, string secondPart, string friendName)
        {
            // A space follows firstPart, but none comes before secondPart. For example, "You
            // beat", "Player2" and "!" give "You beat Player2!", so secondPart must carry any
            // leading space it needs.
            _messageText.text = string.Format("{0} {1}{2}", firstPart, friendName, secondPart);
        }
    }
}
