/*
 * Checks, stores and grants player rewards through the SQL game service, and reports outcomes
 * through injected signals. ReceiveReward and ReceiveTemporaryReward give the reward's resource to
 * the player, dispatch success, then store the reward, while a null reward dispatches failure
 * instead. CheckRewards decides whether a tutorial reward is due and dispatches
 * PlayerRewardCheckedSignal with a flag and a reward. It uses one of two paths depending on
 * network state: online it scans the reward model's list, offline it inspects the level below the
 * last unlocked one.
 */
using UnityEngine;
using Modules.App.Controller.Commands.Base;
using Modules.App.Data.Rewards;
using Modules.App.Services.Network;
using System.Collections.Generic;
using Modules.App.Data.Tutorial;
using Modules.App.Controller.Commands;

namespace Modules.App.Controller.Commands
{
    public class RewardsCommands : CommandsBase 
    {
        #region Init

        public RewardsCommands() : base()
		{
        }

        #region Api

	   public bool HasReward(Reward reward)
        {          
            return _appInject.SQLGameService.HasReward(reward.Id);
        }

        public int GetRewardCount(Reward reward)
        {
            return _appInject.SQLGameService.CountReward(reward.Id);
        }

        public bool SetReward(Reward reward)
        {
            return _appInject.SQLGameService.SetReward(reward.Id);            
        }

        public bool ReceiveReward(Reward reward)
        {
            if(reward == null)
            {
                // There is no reward to report, so the failure signal carries null.
                _appInject.RewardFailedSignal.Dispatch(null);
                return false;
            }

            // Listeners of the success signal run before SetReward stores the reward. SetReward's
            // result is ignored, so true is returned either way.
            _appInject.PlayerCommands.AddVirtualResource(reward.Resource);
            _appInject.RewardSuccessSignal.Dispatch(reward);
            SetReward(reward);
            return true;
        }

        public bool ReceiveTemporaryReward(Reward reward)
        {
            if (reward == null)
            {
                _appInject.RewardFailedSignal.Dispatch(null);
                return false;
            }

            // Same sequence as ReceiveReward, but the resource is applied as a temporary power-up.
            _appInject.PlayerCommands.AddTemporaryPowerUp(reward.Resource);
            _appInject.RewardSuccessSignal.Dispatch(reward);
            SetReward(reward);
            return true;
        }

        

        public void CheckRewards()
        {
            bool flag = false;
            Reward reward = null;           

            if (NetworkService.IsConnect())
            {
                List<Reward> list = _appInject.RewardModel.PlayerRewardsList;
                if (list.Count > 0)
                {
                    for (int i = 0; i < list.Count; i++)
                    {

                        // Only CompletedHardTutorial rewards count. The first one whose tutorial
                        // level is complete is chosen and the loop stops. Already-stored rewards
                        // are not filtered out on this path.
                        if (list[i].RewardForAction == RewardForActionType.CompletedHardTutorial)
                        {
							TutorialLevel tutorialLevel = _appInject.TutorialCommands.FindTutorialLevelByRward(list[i]);

							// A reward with no matching tutorial level is skipped rather than
							// ending the scan.
							if(tutorialLevel == null)
							{
								continue;
							}

                            if (_appInject.LevelsCommands.IsLevelComplete(tutorialLevel.Number))
                            {
                                reward = list[i];
                                flag = true;
                                break;
                            }
                        }
                    }
                }
                
                _appInject.PlayerRewardCheckedSignal.Dispatch(flag, reward);
            }
            else
            {
                // Checks the level just below the last unlocked one, so LastUnlockedLevel 5 checks
                // level 4.
                int levelid = _appInject.PlayerModel.CurrentPlayer.LastUnlockedLevel-1;
                if(_appInject.TutorialCommands.CheckIsTutorialLevel(levelid))
                {
                    TutorialLevel level = _appInject.TutorialModel.GetTutorialLevel(levelid);
                    // Offline, a reward already stored in the service is not offered again.
                    if (level.Reward != null && !_appInject.SQLGameService.HasReward(level.Reward.Id))
                    {
                        reward = level.Reward;
                        // reward is non-null here, so flag becomes true.
                        flag = reward != null;
                    }                    
                }

                _appInject.PlayerRewardCheckedSignal.Dispatch(flag, reward);
            }
           
        }



        #endregion



        #endregion
    }
}
