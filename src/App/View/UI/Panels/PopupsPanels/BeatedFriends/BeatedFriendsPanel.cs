/*
 * Lists beaten friends in a recycling EnhancedScroller, one BeatedFriendsPanelItem per friend, and
 * forwards each row's share press as ShareButtonClicked with that friend's id. After SetData the
 * panel acts as the scroller's delegate. It supplies the row count from _data, a fixed height, and
 * reused cells filled from _data. Clearing, releasing and removing all change _data and reload the
 * scroller. The item setters can reach only the rows the scroller currently shows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Modules.App.View.UI.Panels.PopupsPanels.Base;
using Modules.App.Data.Users;
using EnhancedUI.EnhancedScroller;
using Modules.App.Services.Localization;

namespace Modules.App.View.UI.Panels.PopupsPanels.BeatedFriends
{
    public class BeatedFriendsPanel : PanelBase<BeatedFriendsPanelItem>, IEnhancedScrollerDelegate
    {
        /// <summary>
        /// Kept by reference from SetData; null makes GetNumberOfCells return 0.
        /// </summary>
        private List<Friend> _data;

        public event Action<string> ShareButtonClicked;

        [SerializeField] EnhancedScroller _scroller;

        protected override void Initialize()
        {
            base.Initialize();
        }

        protected override void Release()
        {
            // Nulling _data and reloading leaves the scroller with no rows; the reload is skipped
            // before the scroller is initialized.
            _data = null;
            if (_scroller.IsInitialize())
            {
                _scroller.ReloadData();
            }

            base.Release();
        }

        /// <summary>
        /// Установка листа друзей.
        /// </summary>
        public void SetData(List<Friend> data)
        {
            // The scroller is initialized on every call, before the delegate is set and the rows
            // are loaded.
            _scroller.Initialize();

            _data = data;
            _scroller.Delegate = this;

            _scroller.ReloadData();
        }

        /// <inheritdoc/>
        public override BeatedFriendsPanelItem AddPanelItem(string userID, Sprite avatarSprite, string nameString)
        {
            // The item lives only in _panelItems under the container, outside _data, so the
            // scroller never lists it and ResetAllItems does not remove it.
            BeatedFriendsPanelItem item = Instantiate(_panelItemPrefab);

            item.Setup(avatarSprite, nameString, userID);
            item.transform.SetParent(_panelItemConteiner.transform, false);

            // ShareButtonClicked is forwarded from this item only if _isInitialized is already
            // set.
            if (_isInitialized)
            {
                item.ShareButtonClicked += OnShareClicked;
            }

            _panelItems.Add(item);

            return item;
        }

        /// <inheritdoc/>
        public override void ResetAllItems()
        {
            _data = null;
            if (_scroller.IsInitialize())
            {
                _scroller.ReloadData();
            }
        }

        /// <summary>
        /// Удалить друга игрока из списка.
        /// </summary>
        public override void RemovePanelItem(string userID)
        {
            if (_data == null) return;

            // The first reload runs with zero rows while the list is unchanged. The second, after
            // the removal, rebuilds the cells from the shorter list.
            List<Friend> data = _data;
            _data = null;
            _scroller.ReloadData();
            _data = data;

            data = null;

            // The loop stops at the first matching Id, so a duplicate id stays. The list is the
            // same object the caller passed to SetData, so that list shrinks too.
            for (int i = 0; i < _data.Count; i++)
            {
                if(_data[i].Id == userID)
                {
                    _data.Remove(_data[i]);

                    break;
                }
            }

            _scroller.ReloadData();
        }

        /// <summary>
        /// Получить конкретный элемент формы.
        /// </summary>
        public BeatedFriendsPanelItem GetPanelItem(string userID)
        {
            BeatedFriendsPanelItem panelItem;
            // Only active cell views are searched, so an off-screen friend gives null and the
            // setters below do nothing.
            SmallList<EnhancedScrollerCellView> activeCellViews = _scroller.ActiveCellView;

            for (int i = 0; i < activeCellViews.Count; i++)
            {
                panelItem = (BeatedFriendsPanelItem)activeCellViews[i];
                if (panelItem.UserID == userID)
                {
                    return panelItem;
                }
            }

            return null;
        }

        /// <summary>
        /// Доступна ли кнопка поделиться.
        /// </summary>
        public void SetItemShareButtonInteractable(string userID, bool isIntractable)
        {
            // GetPanelItem returns null for a friend not on screen, and this call is then skipped;
            // the same holds for the avatar and name setters below.
            BeatedFriendsPanelItem panelItem = GetPanelItem(userID);
            if (panelItem != null) panelItem.SetShareButtonInteractable(isIntractable);
        }

        /// <summary>
        /// Установка аватарки друга.
        /// </summary>
        public void SetItemAvatar(string userID, Sprite avatarIcon)
        {
            BeatedFriendsPanelItem panelItem = GetPanelItem(userID);
            if (panelItem != null) panelItem.SetAvatar(avatarIcon);
        }

        /// <summary>
        /// Установка имени друга.
        /// </summary>
        public void SetItemName(string userID, string nameString)
        {
            BeatedFriendsPanelItem panelItem = GetPanelItem(userID);
            if (panelItem != null) panelItem.SetName(nameString);
        }

        private void OnShareClicked(string userID)
        {
            if (ShareButtonClicked != null)
            {
                ShareButtonClicked(userID);
            }
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            BeatedFriendsPanelItem cellView = scroller.GetCellView(_panelItemPrefab) as BeatedFriendsPanelItem;
            // Unsubscribing first keeps one subscription per recycled cell; without it a reused
            // cell would raise ShareButtonClicked several times per press.
            cellView.ShareButtonClicked -= OnShareClicked;
            cellView.ShareButtonClicked += OnShareClicked;

            // dataIndex indexes _data directly and must be below the count from GetNumberOfCells.
            cellView.Setup(_data[dataIndex]);

            return cellView;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return 200f;
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return _data != null ? _data.Count : 0;
        }
    }
}
