/*
 * Lists inbox gifts through an EnhancedScroller and acts as its delegate. SetData keeps the gift
 * list by reference and reloads, and GetCellView fills reused MessagesPanelItem views from it.
 * Each row's accept click is re-raised as AcceptButtonClicked with the gift ID. Removal edits the
 * held list and reloads. The per-item setters look for a row only among the scroller's active cell
 * views. AddPanelItem is a separate path that instantiates a row into a container outside the
 * scroller.
 */
using System;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using Modules.App.Data.Gifts;
using Modules.App.View.UI.Panels.PopupsPanels.Base;
using UnityEngine;
using UnityEngine.UI;

namespace Modules.App.View.UI.Panels.PopupsPanels.Inbox
{
    public class MessagesPanel : PanelBase<MessagesPanelItem>, IEnhancedScrollerDelegate
    {
        public event Action<string> AcceptButtonClicked;

        [SerializeField]
        public EnhancedScroller _scroller;

        /// <summary>
        /// Null means an empty scroller. SetData sets this list; ResetAllItems and Release clear
        /// it.
        /// </summary>
        private List<Gift> _data;

        protected override void Initialize()
        {
            base.Initialize();
        }

        protected override void Release()
        {
            _data = null;

            // Reloads only if the scroller was set up, so releasing a panel that never received
            // data leaves the scroller untouched.
            if (_scroller.IsInitialize())
            {
                _scroller.ReloadData();
            }

            base.Release();
        }

        public void SetData(List<Gift> data)
        {
            _scroller.Initialize();

            _data = data;
            _scroller.Delegate = this;
            _scroller.ReloadData();
        }

        public override MessagesPanelItem AddPanelItem(string giftID, Sprite avatarSprite, string nameString)
        {
            // Rows created here sit in the base container and in _panelItems, separate from the
            // scroller's cells.
            MessagesPanelItem panelItem = GameObject.Instantiate(_panelItemPrefab);
            panelItem.Setup(avatarSprite, nameString, giftID);
            panelItem.transform.SetParent(_panelItemConteiner.transform, false);
            
            // The accept handler is attached only once the panel is initialized.
            if (_isInitialized)
            {
                panelItem.AcceptButtonClicked += OnAcceptClicked;
            }

            _panelItems.Add(panelItem);

            return panelItem;
        }

        public override void ResetAllItems()
        {
            _data = null;

            if (_scroller.IsInitialize())
            {
                _scroller.ReloadData();
            }
        }

        public override void RemovePanelItem(string giftID)
        {
            if (_data == null)
            {
                return;
            }

            var data = _data;

            // The first reload runs with no data so that all cells are released before the list
            // changes. The second reload then rebuilds from the shortened list.
            _data = null;
            _scroller.ReloadData();

            _data = data;
            data = null;
            // Removes only the first gift with a matching ID. If nothing matches, the list is
            // unchanged but is still reloaded.
            for (int x = 0; x < _data.Count; x++)
            {
                if (_data[x].Id == giftID)
                {
                    _data.Remove(_data[x]);
                    break;
                }
            }

            _scroller.ReloadData();
        }

        public MessagesPanelItem GetPanelItem(string giftID)
        {
            // Only visible cells are searched, so a gift that is scrolled out of view or absent
            // returns null.
            for (int x = 0; x < _scroller.ActiveCellView.Count; x++)
            {
                MessagesPanelItem messagesPanelItem = (MessagesPanelItem)_scroller.ActiveCellView[x];
                if (messagesPanelItem.GiftID == giftID)
                {
                    return messagesPanelItem;
                }
            }

            return null;
        }

        public void SetItemAcceptButtonInteractable(string giftID, bool isInteractable)
        {
            var panelItem = GetPanelItem(giftID);
            if (panelItem != null)
            {
                panelItem.SetAcceptButtonInteractable(isInteractable);
            }
        }

        public void SetItemAvatar(string giftID, Sprite avatarIcon)
        {
            var panelItem = GetPanelItem(giftID);
            if (panelItem != null)
            {
                panelItem.SetAvatar(avatarIcon);
            }
        }
        
        public void SetItemName(string giftID, string nameString)
        {
            var panelItem = GetPanelItem(giftID);
            if (panelItem != null)
            {
                panelItem.SetName(nameString);
            }
        }

        #region Actions handlers

        private void OnAcceptClicked(string giftID)
        {
            if (AcceptButtonClicked != null)
            {
                AcceptButtonClicked(giftID);
            }
        }
        
        #endregion

        #region IEnhancedScrollerDelegate implementation

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            MessagesPanelItem cellView = scroller.GetCellView(_panelItemPrefab) as MessagesPanelItem;
            // Recycled views may already carry this handler. Removing it before adding keeps
            // exactly one, so one click raises one event.
            cellView.AcceptButtonClicked -= OnAcceptClicked;
            cellView.AcceptButtonClicked += OnAcceptClicked;

            cellView.Setup(_data[dataIndex]);

            return cellView;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every row has the same fixed size, whatever its index.
            return 200;
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return _data == null ? 0 : _data.Count;
        }

        #endregion
    }
}
