/*
 * Fills one gift-list row from a Friend. The friend's timestamps and invite count decide whether
 * the send-gift button or a countdown appears. Friends with the game get either the button or,
 * during a cooldown, a hidden button plus the remaining time as HH:mm. Friends without it only
 * have the button's interactable state set by the invite rules. A click raises
 * SendGiftButtonClicked with the base item's user ID.
 */
using System;
using EnhancedUI.EnhancedScroller;
using Modules.App.Data.Users;
using Modules.App.Services.Network.Data;
using Modules.App.View.UI.Panels.PopupsPanels.Base;
using UnityEngine;
using UnityEngine.UI;

namespace Modules.App.View.UI.Panels.PopupsPanels.SocialActivity
{
    public class GiftPanelItem : PanelItemBase
    {
        #region Inspector Variables

        [SerializeField] private Text _nextGiftTimerText;
        [SerializeField] private Button _sendGiftButton;

        #endregion
        

        #region Event invokes

        public event Action<string> SendGiftButtonClicked;

        #endregion
        
        
        #region Public methods

        public void Setup(Friend friend)
        {
            // Calls the inherited three-argument Setup with avatar, name and ID before the timer
            // logic runs.
            Setup(friend.Avatar, friend.Name, friend.Id);
            CheckGiftTimer(friend);
        }

        private void CheckGiftTimer(Friend friend)
        {
            if (friend.HasGame)
            {
                if (friend.GiftTimestampClient > 0)
                {
                    // The timestamp is compared with GetCurrentTime, so it is read as milliseconds
                    // on that same scale; a positive difference is the time still to wait.
                    long giftCooldown = friend.GiftTimestampClient - GetCurrentTime();
                    if (giftCooldown > 0)
                    {
                        DateTime time;
                        TimeSpan ts = TimeSpan.FromMilliseconds(giftCooldown);
                        // Adding the span to DateTime.MinValue turns a duration into a time of day
                        // for HH:mm display, so 5,400,000 ms becomes 01:30.
                        time = DateTime.MinValue + ts;
                        SwitchSendGiftEnabled(false, time);
                    }
                    else
                    {
                        // An expired timestamp is reset on the Friend object itself, so later
                        // rebuilds of the row go straight to the no-timer branch.
                        friend.GiftTimestampClient = 0;
                        SwitchSendGiftEnabled(true, default);
                    }
                }
                else
                {
                    SwitchSendGiftEnabled(true, default);
                }
            }
            else // if he hasn't the game
            {
                // Above the invite limit the button is disabled regardless of the timestamp.
                // Otherwise it is enabled only while the invite timestamp is zero or less.
                if (friend.InviteCount > ConstantStatic.SocialInviteLimit)
                {
                    SetSendGiftButtonEnable(false);
                    return;
                }
                SetSendGiftButtonEnable(friend.IntiteTimestampClient <= 0);
            }
        }

        public long GetCurrentTime()
        {
            // Milliseconds since DateTime.MinValue in local time, from ticks of 100 ns each.
            return DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
        }

        #region Set methods

        public void SetNextGiftTimerValue(DateTime time)
        {
            _nextGiftTimerText.text = $"{time:HH:mm}";
        }
        
        public void SetSendGiftButtonActive(bool isActive)
        {
            _sendGiftButton.gameObject.SetActive(isActive);
        }
        
        public void SetSendGiftButtonEnable(bool isEnable)
        {
            _sendGiftButton.interactable = isEnable;
        }

        public void SetNextGiftTimerActive(bool isActive, DateTime time)
        {
            _nextGiftTimerText.transform.parent.gameObject.SetActive(isActive);
            if (isActive)
            {
                SetNextGiftTimerValue(time);
            }
        }

        public void SwitchSendGiftEnabled(bool isGiftEnable, DateTime time)
        {
            SetSendGiftButtonActive(isGiftEnable);
            // The button and the countdown are always shown as opposites; time is used only when
            // the countdown is shown.
            SetNextGiftTimerActive(!isGiftEnable, time);
        }
        
        #endregion

        #endregion   
        

        #region Event methods

        #region Input events

        public void OnSendGiftButtonClicked()
        {
            OnSendGiftClicked();
        }

        #endregion

        #region Public voids

        public bool IsHasEventInGiftButtonClicked()
        {
            return SendGiftButtonClicked != null;
        }

        #endregion

        #region Private methods
        
        private void OnSendGiftClicked()
        {
            SendGiftButtonClicked?.Invoke(_userID);
        }
        
        #endregion

        #endregion
    }
}
