/*
 * Shows friends to invite in an EnhancedScroller, with this panel as the scroller's delegate.
 * SetData stores the Friend list; the scroller then asks for the count, a fixed cell size and each
 * visible cell, which is filled from the friend at its data index. Per-user updates reach only
 * visible cells, located through the active cell views. Invite clicks from scroller cells and from
 * AddPanelItem's standalone items are forwarded as InviteButtonClicked with the user ID.
 */
using System;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using Modules.App.Data.Users;
using Modules.App.View.UI.Panels.PopupsPanels.Base;
using UnityEngine;

namespace Modules.App.View.UI.Panels.PopupsPanels.SocialActivity
{
    public class InvitePanel : PanelBase<InvitePanelItem>, IEnhancedScrollerDelegate
    {
        /// <summary>
        /// Set by SetData and read by the delegate methods; null makes the scroller report zero
        /// cells.
        /// </summary>
        private List<Friend> _data;

        [SerializeField] private EnhancedScroller _scroller;
        
        public event Action<string> InviteButtonClicked;
        public event Action TurnOnGiftButtonClicked;

        protected override void Initialize()
        {
            base.Initialize();
        }

        protected override void Release()
        {
            _data = null;
            
            // Skipped when SetData never initialized the scroller; otherwise reloading with null
            // data empties it.
            if (_scroller.IsInitialize())
            {
                _scroller.ReloadData(0f);
            }

            base.Release();
        }

        #region Public methods

        public void SetData(List<Friend> data)
        {
            // The delegate is assigned before ReloadData, because the reload asks it for the count
            // and the cells.
            _scroller.Initialize();
            _data = data;
            _scroller.Delegate = this;
            _scroller.ReloadData(0); // update the scroller
        }

        public override void ResetAllItems()
        {
            _data = null;
            
            if (_scroller.IsInitialize())
            {
                _scroller.ReloadData(0);
            }
        }

        /// <summary>
        /// Only works on visible items. Other items are
        /// skipped.
        /// </summary>
        public override void RemovePanelItem(string userID)
        {
            // Unsubscribes first, then takes one of two paths. An item found in _panelItems came
            // from AddPanelItem and is destroyed and unlisted. A scroller cell instead has its row
            // deleted from _data at the cell's dataIndex, followed by a reload at the current
            // normalized scroll position.
            var currentItem = GetPanelItem(userID);
            if (currentItem != default)
            {
                var itemIndex = _panelItems.IndexOf(currentItem);
                currentItem.InviteButtonClicked -= OnInviteClicked;
                if (itemIndex >= 0)
                {
                    Destroy(currentItem.gameObject);
                    _panelItems.RemoveAt(itemIndex);
                }
                else if (_data != null)
                {
                    // This edits the list passed to SetData, which is held by reference, so the
                    // caller's list loses the row too.
                    _data.RemoveAt(currentItem.dataIndex);
                    _scroller.ReloadData(_scroller.NormalizedScrollPosition);
                }
            }
        }

        public InvitePanelItem GetPanelItem(string userID)
        {
            // Returns the first visible cell whose user ID matches, or null for users scrolled out
            // of view.
            var activeCellViews = _scroller.ActiveCellView;

            for (int i = 0; i < activeCellViews.Count; i++)
            {
                var item = (InvitePanelItem)activeCellViews[i];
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
            // Skips off-screen users, with the same effect as the null-conditional calls in the
            // setters below.
            if (item == default)
                return;
            
            item.SetAvatar(avatarIcon);
        }

        public void SetItemName(string userID, string nameString)
        {
            var item = GetPanelItem(userID);
            item?.SetName(nameString);
        }

        public void SetItemInviteButtonEnable(string userID, bool isEnable)
        {
            var item = GetPanelItem(userID);
            item?.SetInviteButtonEnable(isEnable);
        }
        
        #endregion

        public override InvitePanelItem AddPanelItem(string userID, Sprite avatarSprite, string nameString)
        {
            InvitePanelItem newPanelItem = Instantiate(_panelItemPrefab);
            newPanelItem.Setup(avatarSprite, nameString, userID);
            newPanelItem.transform.SetParent(_panelItemConteiner.transform, false);

            if (_isInitialized)
            {
                newPanelItem.InviteButtonClicked += OnInviteClicked;
            }

            _panelItems.Add(newPanelItem);

            return newPanelItem;
        }

        #endregion


        #region Event methods

        #region Input events

        public void OnTurnOnGiftButtonClicked()
        {
            OnTurnOnGiftClicked();
        }

        #endregion

        #region Private methods

        private void OnInviteClicked(string userID)
        {
            if (InviteButtonClicked != null)
            {
                InviteButtonClicked(userID);
            }
        }

        private void OnTurnOnGiftClicked()
        {
            TurnOnGiftButtonClicked?.Invoke();
        }

        #endregion

        #endregion
        
        
        #region IEnhancedScrollerDelegate

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // Recycled cells keep handlers from earlier use, so removing before adding leaves
            // exactly one; on a new cell the removal does nothing.
            var cellView = scroller.GetCellView(_panelItemPrefab) as InvitePanelItem;
            cellView.InviteButtonClicked -= OnInviteClicked; // For avoiding of be called twice.
            cellView.InviteButtonClicked += OnInviteClicked;
            cellView.Setup(_data[dataIndex]);
            return cellView;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Fixed 200-unit row size for every data index.
            return 200f;
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            // Zero rows until SetData supplies a list, and again after Release or ResetAllItems
            // clear it.
            return _data != null ? _data.Count : 0;
        }

        #endregion
    }
}
