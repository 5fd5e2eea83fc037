/*
 * Holds a catalogue of rewards and a separate list of rewards belonging to the player, plus the
 * reward currently in focus and a flag that one is due. Lookups search the catalogue by id,
 * resource type, action type or both, and the player list by id. Each lookup returns the first
 * match or null.
 */
#region

using System;
using System.Collections.Generic;
using Modules.App.Data.Resources;
using Modules.App.Data.Rewards;
using Modules.App.Models.Base;

#endregion

namespace Modules.App.Models
{
    public class RewardModel : ModelBase
    {
        private Reward _currentReward;
        private bool _isNeedReward;
        private List<Reward> _rewardsList = new List<Reward>();
        private List<Reward> _playerRewardsList = new List<Reward>();

        public bool IsNeedReward
        {
            get { return _isNeedReward; }
            set { _isNeedReward = value; }
        }

        public Reward CurrentReward
        {
            get { return _currentReward; }
            set { _currentReward = value; }
        }


        public List<Reward> RewardsList
        {
            get { return _rewardsList; }
            set { _rewardsList = value; }
        }

        public List<Reward> PlayerRewardsList
        {
            get { return _playerRewardsList; }
            set { _playerRewardsList = value; }
        }

        public Reward GetRewardByID(int id)
        {
            return _rewardsList.Find((Reward reward) => reward.Id == id);
        }

        public Reward GetPlayerRewardById(int id)
        {
            return _playerRewardsList.Find((Reward reward) => reward.Id == id);
        }

        public void RemovePlayerReward(Reward reward)
        {
            // List.Remove removes the first equal element. A reward that is not in the list leaves
            // the list unchanged and raises no error.
            _playerRewardsList.Remove(reward);
        }

        public Reward GetRewardByType(VirtualResourceType type)
        {
            // Each entry checked has its Resource.Type read, so every catalogue reward needs a
            // Resource.
            return _rewardsList.Find((Reward reward) => reward.Resource.Type == type);
        }

        public Reward GetRewardByActionType(RewardForActionType type)
        {
            return _rewardsList.Find((Reward reward) => reward.RewardForAction == type);
        }

        public Reward GetRewardByTypeAndActionType(VirtualResourceType type, RewardForActionType actionType)
        {
            return _rewardsList.Find((Reward reward) => reward.Resource.Type == type && reward.RewardForAction == actionType);
        }
    }
}
