/*
 * Fills one invite-list row from a Friend and raises InviteButtonClicked with the base item's user
 * ID when its invite button is pressed. The button is interactable only while the invite count is
 * within the limit and no invite timestamp is set.
 */
using System;
using Modules.App.Data.Users;
using Modules.App.Services.Network.Data;
using Modules.App.View.UI.Panels.PopupsPanels.Base;
using UnityEngine;
using UnityEngine.UI;

namespace Modules.App.View.UI.Panels.PopupsPanels.SocialActivity
{
    public class InvitePanelItem : PanelItemBase
    {
        #region Inspector Variables

        [SerializeField] private Button _inviteButton;

        #endregion
        

        #region Event invokes

        public event Action<string> InviteButtonClicked;

        #endregion
        
        
        #region Public methods

        public void Setup(Friend friend)
        {
            // Runs the inherited three-argument Setup with avatar, name and ID, then derives the
            // button state from the friend.
            Setup(friend.Avatar, friend.Name, friend.Id);
            CheckInviteButton(friend);
        }
        

        private void CheckInviteButton(Friend friend)
        {
            // A count exactly at the limit still goes on to the timestamp check; only counts above
            // it disable the button outright.
            if (friend.InviteCount > ConstantStatic.SocialInviteLimit)
            {
               SetInviteButtonEnable(false);
            }
            else
            {
                SetInviteButtonEnable(friend.IntiteTimestampClient <= 0);
            }
        }
        
        #region Set methods

        public void SetInviteButtonEnable(bool isEnable)
        {
            _inviteButton.interactable = isEnable;
        }
        
        #endregion

        #endregion   
        

        #region Event methods

        #region Input events

        public void OnInviteButtonClicked()
        {
            OnInviteClicked();
        }

        #endregion

        #region Private methods
        
        private void OnInviteClicked()
        {
            InviteButtonClicked?.Invoke(_userID);
        }
        
        #endregion

        #endregion
    }
}
