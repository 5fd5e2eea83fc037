/*
 * Holds the reward configurations and returns the first one whose RewardType matches the requested
 * type, or null if none does; with duplicate types the earlier entry wins.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Modules.App.View.UI.Panels.PopupsPanels.DailyBonus
{
    public class RewardItemsConfigurationList : MonoBehaviour
    {
        [SerializeField] List<RewardItemConfiguration> _rewardItemsConfigurationList;

        public RewardItemConfiguration GetRewardItemConfiguration(RewardTypes rewardTypes)
        {
            return _rewardItemsConfigurationList.Find(delegate (RewardItemConfiguration item)
            {
                return item.RewardType == rewardTypes;
            });
        }
    }
}
