/*
 * One friend slot. Setup stores the id, shows either the locked or the unlocked background, and
 * sets the avatar.
 */
using UnityEngine;
using UnityEngine.UI;

using Modules.App.View.UI.Base;

namespace Modules.App.View.UI.Panels.PopupsPanels.ContentLocker
{
    public class FriendsPanelElement : UIViewBase
    {
        [SerializeField] Image _lockedBackImage;
        [SerializeField] Image _unlockedBackImage;

        [SerializeField] Image _avatarImage;

        /// <summary>
        /// FriendsPanel.GetFriendByID reads this id to find the slot; it is null until Setup runs.
        /// </summary>
        string _friendId;

        public string GetID()
        {
            return _friendId;
        }

        public void Setup(bool isUnlocked, Sprite avatar, string friendId)
        {
            _friendId = friendId;

            _lockedBackImage.gameObject.SetActive(!isUnlocked);
            _unlockedBackImage.gameObject.SetActive(isUnlocked);

            SetAvatar(avatar);
        }

        private void SetAvatar(Sprite avatar)
        {
            _avatarImage.sprite = avatar;
            // Resizes the image to the sprite's own pixel size, so each avatar appears at its
            // sprite's size.
            _avatarImage.SetNativeSize();
        }
    }
}
