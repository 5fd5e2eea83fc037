/*
 * Prepares the return to the lobby by showing the loading window, waiting a frame, then running a
 * chain of checks driven by signals. From InGame it first checks rate-us, whose handler then
 * checks rewards; from anywhere else it checks rewards directly. The reward handler stores the
 * outcome, unloads what the previous state left and loads the lobby after two server calls. Once
 * loaded, the lobby controller is stored and initialized, and Lobby is activated no sooner than
 * LoadingMinDuration after loading began.
 */
using System;
using System.Collections;
using Modules.App.Controller.Lobby;
using Modules.App.Controller.States.Base;
using Modules.App.Services.Audio.Const;
using Modules.App.Services.State.Types;
using UnityEngine;

namespace Modules.App.Controller.States
{
    public class LoadingLobbyState : StateBase 
    {
		#region Fields
		
		/// <summary>
		/// Kept because the signal handlers that choose the next step run later and receive no
		/// fromState of their own.
		/// </summary>
		private StateType _fromState;

	    /// <summary>
	    /// Minimum seconds, counted from the start of LoadLobbyState, before Lobby is activated.
	    /// </summary>
	    private const float LoadingMinDuration = 0.5f;

	    /// <summary>
	    /// Time.time captured in LoadLobbyState; reset to 0 in Setup and Clear.
	    /// </summary>
	    private float _loadingStartTime;

		#endregion

		#region Public properties

		public override StateType StateType => StateType.LoadingLobby;

		#endregion

		#region State implementation

		protected override void Setup()
		{
			_loadingStartTime = 0f;
			
			_appInject.PlayerRewardCheckedSignal.AddListener(App_PlayerRewardChecked);
			_appInject.RateUsCheckedSignal.AddListener(App_RateUsChecked);
		}

		protected override void Clear()
		{
			_loadingStartTime = 0f;
			
			_appInject.PlayerRewardCheckedSignal.RemoveListener(App_PlayerRewardChecked);
			_appInject.RateUsCheckedSignal.RemoveListener(App_RateUsChecked);
			
			// Leaving this state also asks the app service to unload unused assets.
			_appInject.AppService.UnloadUnusedAssets();
		}

		protected override void Activation(StateType fromState)
		{
			_fromState = fromState;
			
			StartCoroutine(ActivationWithDelay());
		}

		#endregion
		
		private IEnumerator ActivationWithDelay()
		{
			_appInject.UIService.Show(_appInject.UIService.LoadingWindow);
			
			// One frame passes so the loading window appears before the checks start.
			yield return null;
			
			if (_fromState == StateType.InGame)
			{
				// The result comes back through RateUsCheckedSignal to App_RateUsChecked, which
				// goes on to CheckRewards.
				_appInject.PlayerCommands.CheckRateUs();
			}
			else
			{
				_appInject.RewardsCommands.CheckRewards();
			}
		}

		#region Private members

		private void App_RateUsChecked(bool checkResult)
		{
			_appInject.RateUsModel.IsNeedRateUs = checkResult;
			// Rewards are checked only after the rate-us result is stored, so both flags are set
			// before the lobby reads them.
			_appInject.RewardsCommands.CheckRewards();
		}

		private void App_PlayerRewardChecked(bool checkResult, Data.Rewards.Reward reward)
		{
			_appInject.RewardModel.IsNeedReward = checkResult;

			if (checkResult)
			{
				// CurrentReward is written only when the check succeeded; otherwise it keeps its
				// earlier value.
				_appInject.RewardModel.CurrentReward = reward;
			}

			CheckFromState();
		}

		private void CheckFromState()
		{
			// LoadingInGame and any other source have nothing to unload and load the lobby
			// directly.
			switch (_fromState)
			{
				case StateType.Lobby:
					UnloadLobbyState(LoadLobbyState);
					break;
				case StateType.InGame:
					UnloadInGameState(LoadLobbyState);
					break;
				case StateType.LoadingInGame:
				default:
					LoadLobbyState();
					break;
			}
		}

		private void UnloadLobbyState(Action unloadedCallback)
		{
			var lobbyController = _appInject.LobbyController;
			
			if (lobbyController == null)
			{
				return;
			}

			lobbyController.Release();
			_appInject.LobbyController = null;

			StartCoroutine(_appInject.AppService.UnloadLobby(unloadedCallback));
		}

		private void UnloadInGameState(Action unloadedCallback)
		{
			_appInject.GameController.Clear();

			// Game teardown here is synchronous, so the callback runs immediately; a null callback
			// is allowed.
			unloadedCallback?.Invoke();
		}

		private void LoadLobbyState()
		{
			_loadingStartTime = Time.time;
			
			// The lobby load begins only after SocialRatingProgress and then GetSocialGiftList
			// have called back, and map music starts together with it.
			_appInject.ServerCommands.SocialRatingProgress(() =>
			{
				_appInject.ServerCommands.GetSocialGiftList(() => 
				{					
					_appInject.SoundService.PlayMusic(AppSounds.MapMusic, true, true);
					StartCoroutine(_appInject.AppService.LoadLobby(LobbyLoaded));
				});
			});
		}

		private void LobbyLoaded(LobbyController lobbyController)
		{
			_appInject.LobbyController = lobbyController;

			lobbyController.Initialize(_appInject.InputManager);

			var time = Time.time;
			var loadedDuration = time - _loadingStartTime;

			var circleLoaderMinDuration = 0.0f;
			if (loadedDuration < LoadingMinDuration)
			{
				// Example: if loading took 0.2 s the Lobby activation is delayed by 0.3 s more; if
				// it took 0.7 s the delay stays 0.
				circleLoaderMinDuration = LoadingMinDuration - loadedDuration;
			}

			StartCoroutine(_appInject.StateManager.ActivateWithDelay(StateType.Lobby, circleLoaderMinDuration));
		}

		#endregion
	}
}
