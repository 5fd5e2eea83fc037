/*
 * Displays the reward model's current reward with a title and button text chosen by why it was
 * granted, and lets the player claim it. Showing subscribes to the reward success and failure
 * signals, and either result closes the popup. Claiming works differently online and offline.
 * Hiding unsubscribes and drops the cached reward.
 */
using UnityEngine;

using Modules.App.Data.Rewards;

using Modules.App.View.UI.Popups;
using Modules.App.View.Mediators.Base;
using Modules.App.Services.Const;
using Modules.App.Services.Network;

namespace Modules.App.View.Mediators.Popups
{
	public class RewardPopupMediator : PopupViewMediator
	{
		#region Fields

		private RewardPopup _rewardPopup;
		/// <summary>
		/// Cached in Setup from RewardModel.CurrentReward and set to null on Hiding; the claim
		/// handler dispatches this instance.
		/// </summary>
		private Reward _reward;

		#endregion


		#region View lifecycle methods

		protected override void Activation()
		{
			_rewardPopup = (RewardPopup)_view;

			_rewardPopup.Showing += RewardPopup_Showing;
			_rewardPopup.Hiding += RewardPopup_Hiding;
			_rewardPopup.ClaimButtonClicked += RewardPopup_ClaimClicked;
			_rewardPopup.OkayButtonClicked += RewardPopup_OkayClicked;
		}

		protected override void Deactivation()
		{
			_rewardPopup.Showing -= RewardPopup_Showing;
			_rewardPopup.Hiding -= RewardPopup_Hiding;
			_rewardPopup.ClaimButtonClicked -= RewardPopup_ClaimClicked;
			_rewardPopup.OkayButtonClicked -= RewardPopup_OkayClicked;

			_rewardPopup = null;
		}

		#endregion


		#region Event handlers

		private void RewardPopup_Showing()
		{
			_appInject.SoundService.PlayOpenPopupSfx();

			_appInject.RewardSuccessSignal.AddListener(App_RewardSuccess);
			_appInject.RewardFailedSignal.AddListener(App_RewardFailed);

			Setup();
		}

		/// <summary>
		/// The view is reset first so items and texts from a previous reward do not remain. The
		/// titles are then chosen: gifts from a friend and completed-hard-tutorial rewards get
		/// their own title, and any other action gets the general texts.
		/// </summary>
		private void Setup()
		{
			_reward = _appInject.RewardModel.CurrentReward;

			_rewardPopup.Reset();

			if (_reward.RewardForAction == RewardForActionType.GiftFromFriend)
			{
				_rewardPopup.SetPopupTitle(_appInject.LocalizationService.Get(AppTexts.RewardPopup_Gift_Title));
				_rewardPopup.SetButtonText(_appInject.LocalizationService.Get(AppTexts.RewardPopup_General_Button));
			}
			else if (_reward.RewardForAction == RewardForActionType.CompletedHardTutorial)
			{
				_rewardPopup.SetPopupTitle(_appInject.LocalizationService.Get(AppTexts.Reward_TutorialCoins_Title));
				_rewardPopup.SetButtonText(_appInject.LocalizationService.Get(AppTexts.Reward_TutorialCoins_Button));
			}
			else
			{
				_rewardPopup.SetPopupTitle(_appInject.LocalizationService.Get(AppTexts.RewardPopup_General_Title));
				_rewardPopup.SetButtonText(_appInject.LocalizationService.Get(AppTexts.RewardPopup_General_Button));
			}

			_rewardPopup.Setup();
			// The Id is converted to a string for the item key, and the amount is cast to int,
			// dropping any fraction.
			_rewardPopup.AddRewardPanelItem(_reward.Id.ToString(), _appInject.SpriteProvider.Get(_reward.Tag), (int)_reward.Resource.Amount);

			_rewardPopup.SetRewardName(_appInject.LocalizationService.Get(_reward.Title));
			_rewardPopup.SetRewardMessage(_appInject.LocalizationService.Get(_reward.Description));
		}

		private void RewardPopup_Hiding()
		{
			_appInject.SoundService.PlayClosePopupSfx();

			_appInject.RewardSuccessSignal.RemoveListener(App_RewardSuccess);
			_appInject.RewardFailedSignal.RemoveListener(App_RewardFailed);

			_reward = null;
		}

		private void RewardPopup_ClaimClicked()
		{
			_appInject.SoundService.PlayClickSfx();

			// When connected, only a CompletedHardTutorial reward is sent to the server; the
			// success callback dispatches the success signal, which hides the popup, and no
			// failure callback is passed. Other reward types do nothing here while online.
			if (NetworkService.IsConnect())
			{
				var reward = _appInject.RewardModel.CurrentReward;

				if (reward.RewardForAction == RewardForActionType.CompletedHardTutorial)
				{
					_appInject.ServerCommands.TutorialReceiveReward(reward.Id, 
						() =>
						{
							_appInject.RewardSuccessSignal.Dispatch(_reward);
						}, null);
				}
			}
			else
			{
				// Offline, the reward is granted locally and success is signalled straight away,
				// which closes the popup through App_RewardSuccess.
				_appInject.RewardsCommands.ReceiveReward(_reward);
				_appInject.RewardSuccessSignal.Dispatch(_reward);
			}
		}

		private void RewardPopup_OkayClicked()
		{
			_appInject.SoundService.PlayClickSfx();
			// Closes without claiming; the reward model's current reward is left as it was.
			_appInject.UIService.Hide(_rewardPopup);
		}

		#endregion


		#region Events

		/// <summary>
		/// Any reward result signalled while this popup is showing closes it, whether or not it
		/// concerns the displayed reward.
		/// </summary>
		private void App_RewardSuccess(Reward reward)
		{
			_appInject.UIService.Hide(_rewardPopup);
		}

		private void App_RewardFailed(Reward reward)
		{
			_appInject.UIService.Hide(_rewardPopup);
		}

		#endregion
	}
}
