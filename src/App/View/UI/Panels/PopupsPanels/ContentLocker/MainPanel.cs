/*
 * Content-locker main view: switches between the locked and the unlocked cat image, sets a
 * subtitle, and passes friend setup on to its FriendsPanel.
 */
using UnityEngine;
using UnityEngine.UI;

using Modules.App.View.UI.Base;

namespace Modules.App.View.UI.Panels.PopupsPanels.ContentLocker
{
    public class MainPanel : UIPanelView
    {
        [SerializeField] FriendsPanel _friendsPanel;

        [SerializeField] Image _lockedCatImage;
        [SerializeField] Image _unlockedCatImage;
        [SerializeField] Text _subtitleText;

        public void SetupCat(bool isUnocked)
        {
            _lockedCatImage.gameObject.SetActive(!isUnocked);
            _unlockedCatImage.gameObject.SetActive(isUnocked);
        }

        /// <summary>
        /// The index overload can give a slot a new id. The id overload below updates only a slot
        /// that already holds that id.
        /// </summary>
        public void SetupFriend(int index, bool isUnocked, Sprite avatar, string friendId)
        {
            _friendsPanel.SetupFriendByIndex(index, isUnocked, avatar, friendId);
        }

        public void SetupFriend(string friendId, bool isUnocked, Sprite avatar)
        {
            _friendsPanel.SetupFriendByID(friendId, isUnocked, avatar);
        }

        public void SetSubtitle(string subtitle)
        {
            _subtitleText.text = subtitle;
        }
    }
}
