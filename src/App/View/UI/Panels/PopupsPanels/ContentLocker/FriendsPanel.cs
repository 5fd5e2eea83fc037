/*
 * Holds a fixed, serialized list of friend slots. A slot is set up either by its position or by
 * the friend id it already carries, and a request that matches no slot is ignored.
 */
using System.Collections.Generic;
using UnityEngine;

using Modules.App.View.UI.Base;

namespace Modules.App.View.UI.Panels.PopupsPanels.ContentLocker
{
    public class FriendsPanel : UIPanelView
    {
        [SerializeField] List<FriendsPanelElement> _friends;

        private FriendsPanelElement GetFriendByID(string id)
        {
            // List.Find returns the first slot whose id matches, or null when none does.
            FriendsPanelElement foundFriend = _friends.Find(
                delegate (FriendsPanelElement friend)
                {
                    return friend.GetID() == id;
                });

            return foundFriend;
        }

        public void SetupFriendByIndex(int index, bool isUnlocked, Sprite avatar, string friendId)
        {
            // An index past the last slot is dropped silently.
            if(index >= _friends.Count)
            {
                return;
            }

            _friends[index].Setup(isUnlocked, avatar, friendId);
        }

        public void SetupFriendByID(string friendId, bool isUnlocked, Sprite avatar)
        {
            FriendsPanelElement friend = GetFriendByID(friendId);

            if (friend == null)
            {
                return;
            }

            friend.Setup(isUnlocked, avatar, friendId);
        }
    }
}
