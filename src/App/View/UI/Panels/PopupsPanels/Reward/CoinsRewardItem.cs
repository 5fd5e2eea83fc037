/*
 * Reward entry that shows a coin amount as plain digits.
 */
using Modules.App.View.UI.Base;
using Modules.App.View.UI.Panels.PopupsPanels.Base;
using UnityEngine;
using UnityEngine.UI;

namespace Modules.App.View.UI.Panels.PopupsPanels.Reward
{
    public class CoinsRewardItem : UIViewBase
    {
        [SerializeField]
        private Text _coinsRewardAmountText;

        public void SetRewardAmount(int amount)
        {
            // Negative amounts display as 0, with no prefix.
            _coinsRewardAmountText.text = (amount < 0 ? 0 : amount).ToString();
        }
    }
}
