/*
 * Shows a gift list of friends in an EnhancedScroller and acts as its delegate. SetData hands over
 * a Friend list; the scroller then asks for the cell count, a fixed size and one cell per visible
 * row, each filled from the friend at its data index. Because cells are recycled, the per-user
 * setters reach only rows on screen, found through the active cell views. Rows scrolled into view
 * later are rebuilt from Friend data. Send-gift clicks from cells come out as
 * SendGiftButtonClicked with the user ID.
 */
using System;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using Modules.App.Data.Users;
using Modules.App.View.UI.Panels.PopupsPanels.Base;
using UnityEngine;

namespace Modules.App.View.UI.Panels.PopupsPanels.SocialActivity
{
    public class GiftPanel : PanelBase<GiftPanelItem>, IEnhancedScrollerDelegate
    {
        private List<Friend> _data;

        [SerializeField] private EnhancedScroller _scroller;

        public event Action<string> SendGiftButtonClicked;
        public event Action TurnOnInviteButtonClicked;

        protected override void Initialize()
        {
            base.Initialize();
        }

        protected override void Release()
        {
            _data = null;

            // With _data cleared, reloading makes the scroller drop its cells because the count is
            // now zero. The check skips this when SetData never initialized the scroller.
            if (_scroller.IsInitialize())
            {
                _scroller.ReloadData(0f);
            }

            base.Release();
        }

        #region Public methods

        public void SetData(List<Friend> data)
        {
            // The delegate is assigned before ReloadData, because the reload asks it for the cell
            // count and the cell views.
            _scroller.Initialize();
            _data = data;
            _scroller.Delegate = this;
            _scroller.ReloadData(0); // update the scroller
        }

        /// <summary>
        /// Builds a standalone item outside the scroller and keeps it in the base _panelItems list.
        /// The per-user lookups here search only scroller cells, not this list.
        /// </summary>
        public override GiftPanelItem AddPanelItem(string userID, Sprite avatarSprite, string nameString)
        {
            GiftPanelItem newPanelItem = Instantiate(_panelItemPrefab);
            newPanelItem.Setup(avatarSprite, nameString, userID);
            newPanelItem.transform.SetParent(_panelItemConteiner.transform, false);

            if (_isInitialized)
            {
                newPanelItem.SendGiftButtonClicked += OnSendGiftClicked;
            }

            _panelItems.Add(newPanelItem);

            return newPanelItem;
        }

        public override void ResetAllItems()
        {
            _data = null;
            
            if (_scroller.IsInitialize())
            {
                _scroller.ReloadData(0);
            }
        }

        public override void RemovePanelItem(string userID)
        {
            return;
        }

        /// <summary>
        /// Scans only the scroller's active, visible cells and returns the first with a matching
        /// user ID, or null when that user is off-screen.
        /// </summary>
        public GiftPanelItem GetPanelItem(string userID)
        {
            var activeCellViews = _scroller.ActiveCellView;

            for (int i = 0; i < activeCellViews.Count; i++)
            {
                var item = (GiftPanelItem) activeCellViews[i];
                if (item.UserID == userID)
                {
                    return item;
                }
            }

            return null;
        }

        #region Set methods

        public void SetItemAvatar(string userID, Sprite avatarIcon)
        {
            var item = GetPanelItem(userID);
            // Off-screen users are skipped through the null-conditional call, here and in the
            // setters below.
            item?.SetAvatar(avatarIcon);
        }

        public void SetItemName(string userID, string nameString)
        {
            var item = GetPanelItem(userID);
            item?.SetName(nameString);
        }

        public void SetItemNextGiftTimerValue(string userID, DateTime time)
        {
            var item = GetPanelItem(userID);
            item?.SetNextGiftTimerValue(time);
        }

        public void SwitchItemSendGiftEnabled(string userID, bool isActive, DateTime time)
        {
            var item = GetPanelItem(userID);
            item?.SwitchSendGiftEnabled(isActive, time);
        }

        public void SetItemSendGiftButtonEnable(string userID, bool isEnable)
        {
            var item = GetPanelItem(userID);
            item?.SetSendGiftButtonEnable(isEnable);
        }

        #endregion

        #endregion


        #region Event methods

        #region Input events

        public void OnTurnOnInviteButtonClicked()
        {
            OnTurnOnInviteClicked();
        }

        #endregion

        #region Private methods

        private void OnSendGiftClicked(string userID)
        {
            if (SendGiftButtonClicked != null)
            {
                Debug.Log(userID);
                SendGiftButtonClicked(userID);
            }
        }

        private void OnTurnOnInviteClicked()
        {
            TurnOnInviteButtonClicked?.Invoke();
        }

        #endregion

        #endregion


        #region IEnhancedScrollerDelegate

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // Returns a recycled cell of the prefab's type or a new one. Removing the handler
            // first leaves exactly one subscription, and on a new cell the removal does nothing.
            var cellView = scroller.GetCellView(_panelItemPrefab) as GiftPanelItem;
            cellView.SendGiftButtonClicked -= OnSendGiftClicked; // For avoiding of be called twice.
            cellView.SendGiftButtonClicked += OnSendGiftClicked;
            cellView.Setup(_data[dataIndex]);
            return cellView;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every row has the same 200-unit size, whatever the data index.
            return 200f;
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return _data != null ? _data.Count : 0;
        }

        #endregion
    }
}
