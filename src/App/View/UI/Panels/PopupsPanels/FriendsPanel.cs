/*
 * Shows a friends leaderboard in an EnhancedScroller and acts as the scroller's delegate. SetData
 * stores the score list and reloads. The scroller then asks GetNumberOfCells, GetCellViewSize and
 * GetCellView for each row, and those rows are filled from the list into reused FriendsPanelItem
 * views. The list is held by reference, so ResetAllFriends empties the caller's own list.
 * FindFriendByName searches only the cell views the scroller currently holds.
 */
using System;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using Modules.App.Data.Levels;
using Modules.App.View.UI.Base;
using UnityEngine;

namespace Modules.App.View.UI.Panels.PopupsPanels
{
    public class FriendsPanel : UIViewBase, IEnhancedScrollerDelegate
    {
        /// <summary>
        /// Leaderboard rows. This is null until SetData runs, and while it is null the scroller
        /// reports zero cells.
        /// </summary>
        private List<LevelScore> _data;

        [SerializeField]
        private EnhancedScroller _scroller;

        [SerializeField]
        private FriendsPanelItem _friendPrefab;

        public void SetData(List<LevelScore> data)
        {
            _scroller.Initialize();

            _data = data;
            // The delegate must be set before ReloadData, which queries it for the cell count and
            // the views.
            _scroller.Delegate = this;
            _scroller.ReloadData();
        }

        public FriendsPanelItem FindFriendByName(string name)
        {
            FriendsPanelItem friendsPanelItem = null;

            // Visible cells are searched first, then recycled ones. The first view whose displayed
            // name matches exactly is returned; if none matches, null is returned.
            for (int x = 0; x < _scroller.ActiveCellView.Count; x++)
            {
                friendsPanelItem = (FriendsPanelItem)_scroller.ActiveCellView[x];
                if (friendsPanelItem.Name.Equals(name))
                {
                    return friendsPanelItem;
                }
            }

            for (int x = 0; x < _scroller.RecycledCellViews.Count; x++)
            {
                friendsPanelItem = (FriendsPanelItem)_scroller.RecycledCellViews[x];
                if (friendsPanelItem.Name.Equals(name))
                {
                    return friendsPanelItem;
                }
            }

            return null;
        }

        public void ResetAllFriends()
        {
            if (_data == null || _data.Count == 0)
            {
                return;
            }

            // Clears the list that was passed to SetData, not a copy, then reloads to zero rows.
            _data.Clear();
            _scroller.ReloadData();
        }

        #region IEnhancedScrollerDelegate implementation

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return _data == null ? 0 : _data.Count;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every row has the same fixed size, whatever its index.
            return 178;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // The scroller hands back a recycled view of this prefab when one exists, so Setup
            // refreshes the avatar, name and score on it.
            FriendsPanelItem cellView = scroller.GetCellView(_friendPrefab) as FriendsPanelItem;
            cellView.Setup(_data[dataIndex]);

            return cellView;
        }

        #endregion
    }
}
