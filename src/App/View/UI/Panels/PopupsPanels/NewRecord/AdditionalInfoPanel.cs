/*
 * Extra line in the new-record popup that shows how many friends were beaten. Its button handler
 * raises MoreButtonClicked.
 */
using System;
using Modules.App.View.UI.Base;
using UnityEngine;
using UnityEngine.UI;

namespace Modules.App.View.UI.Panels.PopupsPanels.NewRecord
{
    public class AdditionalInfoPanel : UIPanelView
    {
        public event Action MoreButtonClicked;

        [SerializeField]
        private Text _beatedFriendsAmount;

        public void SetBeatedFriendsAmount(int amount)
        {
            // Negative amounts show as zero: -2 gives "+0", 4 gives "+4".
            _beatedFriendsAmount.text = "+" + (amount < 0 ? 0 : amount);
        }

        #region Actions handlers

        public void OnMoreButtonClicked()
        {
            OnMoreClicked();
        }

        private void OnMoreClicked()
        {
            if (MoreButtonClicked != null)
            {
                MoreButtonClicked();
            }
        }
        #endregion
    }
}
