/*
 * Runs the lobby map screen. Setup takes the lobby controller and UI views from the app context,
 * subscribes to popup events and app signals, and lays out camera, level nodes and friend markers;
 * Clear undoes those subscriptions and resets the player's move flags. Activation focuses the map,
 * shows the lobby window, then shows rate-us, reward or goes to ActivateLevel, with popup hiding
 * chaining to the next step. Node clicks lead to the level target popup, and a Lanmeza
 * connect-and-login flow ends in re-syncing map progress.
 */
using System.Collections;
using System.Collections.Generic;
using Modules.App.Controller.States.Base;
using Modules.App.Data.Levels;
using Modules.App.Data.Tutorial;
using Modules.App.Data.Users;
using Modules.App.Services.Audio.Const;
using Modules.App.Services.State.Types;
using Modules.App.Services.UI;
using Modules.App.Services.Lanmeza.Type;
using Modules.App.View.UI.Base;
using Modules.App.View.UI.Popups;
using Modules.App.View.UI.Windows;
using Modules.Map.LevelNodes;
using UnityEngine;
using LobbyController = Modules.App.Controller.Lobby.LobbyController;

namespace Modules.App.Controller.States
{
	public class LobbyState : StateBase
	{
		#region Fields
		
		private LobbyWindow _lobbyWindow;
		private LevelTargetPopup _levelTargetPopup;
		/// <summary>
		/// Taken from the app context in Setup and used by every map helper; Clear nulls it after
		/// unhooking node clicks, so map helpers only work between Setup and Clear.
		/// </summary>
		private LobbyController _lobbyController;
        private RewardPopup _rewardPopup;
		private RateUsPopup _rateUsPopup;
		private LanmezaConnectPopup _lanmezaConnectPopup;

		#endregion

		#region Public properties

		public override StateType StateType => StateType.Lobby;

		#endregion

		/// <summary>
		/// Read through PlayerModel on every access, so a replaced CurrentPlayer is picked up
		/// without re-running Setup.
		/// </summary>
		private Player _currentPlayer => _appInject.PlayerModel.CurrentPlayer;

		#region State implementation

		protected override void Setup()
		{
			_lobbyController = _appInject.LobbyController;
			_lobbyWindow = _appInject.UIService.LobbyWindow;
			
			_rewardPopup = _appInject.UIService.RewardPopup;
			// Hiding events chain the post-activation popups: rate-us leads to reward if needed,
			// and reward leads to ActivateLevel.
			_rewardPopup.Hiding += RewardPopup_Hiding;

			_rateUsPopup = _appInject.UIService.RateUsPopup;
			_rateUsPopup.Hiding += RateUsPopup_Hiding;
			
			_levelTargetPopup = _appInject.UIService.LevelTargetPopup;
			
			_lanmezaConnectPopup = _appInject.UIService.LanmezaConnectPopup;
			_lanmezaConnectPopup.ConnectButtonClicked += LanmezaConnectPopup_Connect;
			
			_appInject.FriendAvatarUpdateSignal.AddListener(LobbyWindow_UpdateFriendOnNode);
			_appInject.PlayerUpdateLevelsSignal.AddListener(LobbyWindow_UpdateMapLevelNodes);

			_appInject.ConnectToLanmezaSignal.AddListener(App_ConnectToLanmeza);
			_appInject.LanmezaConnectSuccessSignal.AddListener(App_LanmezaConnectSuccess);

			_appInject.BackButtonPressedSignal.AddListener(App_BackButtonPressed);

			// SetupMapLevelNodes also subscribes each node's click, which Clear removes; friends
			// are laid out after the nodes so their counts overwrite the zero counts set there.
			SetupMapCamera();
			SetupMapLevelNodes();
			SetupMapPlayerFriends();

			_appInject.UITutorialService.Setup();
			
		}

		protected override void Clear()
		{
			// Move flags are reset on leave because FocusMapToNode and MovePlayerAvatar read them
			// on the next entry.
			_currentPlayer.IsMoveToNextNode = false;
			_currentPlayer.IsActivateNextLevel = false;
			
			_rewardPopup.Hiding -= RewardPopup_Hiding;
			_rewardPopup = null;

			_rateUsPopup.Hiding -= RateUsPopup_Hiding;
			_rateUsPopup = null;
			
			_lanmezaConnectPopup.ConnectButtonClicked -= LanmezaConnectPopup_Connect;			
			_lanmezaConnectPopup = null;
			
			_appInject.ConnectToLanmezaSignal.RemoveListener(App_ConnectToLanmeza);
			_appInject.LanmezaConnectSuccessSignal.RemoveListener(App_LanmezaConnectSuccess);
			
			_appInject.FriendAvatarUpdateSignal.RemoveListener(LobbyWindow_UpdateFriendOnNode);
			_appInject.PlayerUpdateLevelsSignal.RemoveListener(LobbyWindow_UpdateMapLevelNodes);
			_appInject.BackButtonPressedSignal.RemoveListener(App_BackButtonPressed);
			
			// Removes the click handlers added once per node in SetupMapLevelNodes;
			// LobbyWindow_UpdateMapLevelNodes adds none, so each node holds a single subscription.
			foreach (var node in _lobbyController.MapNodes)
			{
				node.NodeClicked -= MapNode_Clicked;
			}

			_appInject.UITutorialService.Clear();

			_lobbyController = null;
		}

		protected override void Activation(StateType fromState)
		{
			StartCoroutine(ActivationWithDelay());
		}

	    protected override void Deactivation(StateType toState)
	    {
		    // The current camera size is saved on leave, and SetupMapCamera reads it back on the
		    // next Setup.
		    var mapCameraSize = _lobbyController.GetMapCameraSize();
            
		    _appInject.SettingsCommands.SetCameraSettings(mapCameraSize);
	    }

	    #endregion

        private IEnumerator ActivationWithDelay()
        {
	        // Focus and avatar are placed before the window shows, so the map opens at the
	        // player's node.
	        FocusMapToNode();
	        SetupPlayerAvatar();
	        
            _appInject.UIService.Show(_lobbyWindow);
            
            yield return null;

            // Priority is rate-us, then reward, then ActivateLevel; the two popup Hiding handlers
            // continue the same chain when a popup closes.
            if (_appInject.RateUsModel.IsNeedRateUs)
            {
	            _appInject.UIService.ShowRateUsPopup();
            }
            else if (_appInject.RewardModel.IsNeedReward)
            {
		        _appInject.UIService.ShowRewardPopup(RewardPopupTypes.NotificationAndReceive);
            }
            else
            {
	            ActivateLevel();
            }
        }

	    #region Private members

	    private void LanmezaConnectPopup_Connect(LanmezaConnectPopupType type)
	    {
		    // Only the failed and no-connection popup types run a connection check; on success the
		    // connect signal is dispatched and handled by App_ConnectToLanmeza, otherwise the
		    // no-internet popup is shown.
		    if (type == LanmezaConnectPopupType.LanmezaConnectionFailed || 
		        type == LanmezaConnectPopupType.NoLanmezaConnection)
		    {
				_appInject.ConnectionService.CheckConnection(
					() =>
					{
						_appInject.ConnectToLanmezaSignal.Dispatch();
					}, 
					() =>
					{
						_appInject.UIService.ShowNoInternetConnectionPopup();
					});	    
		    }
	    }

	    /// <summary>
	    /// Hooked in MovePlayerAvatar only when IsActivateNextLevel was set; it clears the move
	    /// flag, unsubscribes itself so it fires once, and triggers the arrived node's click.
	    /// </summary>
	    private void NodeController_PlayerArrived(NodeController node)
	    {
		    _currentPlayer.IsMoveToNextNode = false;
		    node.NodePlayerArrived -= NodeController_PlayerArrived;
		    node.OnClick();
	    }

	    private void LobbyWindow_UpdateFriendOnNode(Friend friend)
	    {
		    // Friend level maps to node index by subtracting one, e.g. level 5 is index 4; empty
		    // maps, out-of-range indexes and nodes without a friend are skipped, and the avatar
		    // changes only when the node's friend has the same Id.
		    var selectFriendIndex = friend.LastUnlockedLevel - 1;
		    
		    var mapNodes = _lobbyController.MapNodes;
		    if (mapNodes == null || mapNodes.Length == 0)
		    {
			    return;
		    }
		    
		    if (selectFriendIndex < 0 || selectFriendIndex > mapNodes.Length - 1)
		    {
			    return;
		    }

		    if (mapNodes[selectFriendIndex].Friend == null)
		    {
			    return;
		    }
		    
		    if (mapNodes[selectFriendIndex].Friend.Id == friend.Id)
		    {
			    mapNodes[selectFriendIndex].SetFriendImage(friend.Avatar);
		    }
	    }

	    public void Update()
	    {
		    // WaitOut
		    var deltaTime = Time.deltaTime;
			// Advances the server wait timer by the frame time; App_ConnectToLanmeza sets the
			// CallbackWaitOut callback used with that timer.
			_appInject.ServerCommands.UpdateTimeWait(deltaTime);		    
	    }
	    
	    private void App_ConnectToLanmeza()
	    {
		    // Есть интернет
		    if (_appInject.LanmezaCommands.HasInternet())
		    {
			    _appInject.UIService.ShowLoadingPopup();

				// Set before connecting, so a wait-out ends through App_LanmezaConnectSuccess with
				// Nope, whose default branch just hides the loading popup.
				_appInject.ServerCommands.CallbackWaitOut = () =>
				{
					App_LanmezaConnectSuccess(ResultConnection.Nope);
				};
			    _appInject.LanmezaCommands.CheckAndConnectionToLanmeza(); 
		    }
		    // Нету интернета
		    else
		    {
			    _appInject.UIService.ShowNoInternetConnectionPopup();
		    }
	    }
	    
	    private void App_LanmezaConnectSuccess(ResultConnection status)
	    {
		    // The wait timer is stopped first, so any result ends the wait, including the Nope one
		    // from the wait-out callback.
		    _appInject.ServerCommands.StopTimeWait();
		    
		    switch (status)
		    {
			    case ResultConnection.Success:
				    {
					    _appInject.UIService.Hide(_lanmezaConnectPopup);
					    // Both failure callbacks share one handler that hides the loading popup
					    // and reopens the connect popup as failed.
					    _appInject.ServerCommands.CommonLogin(
							ServerCommands_LoginSuccess, 
							ServerCommands_LoginFail, 
							ServerCommands_LoginFail);
				    }
				    break;
			    case ResultConnection.Error:
			    case ResultConnection.Exception:
				    {
					    _appInject.UIService.HideLoadingPopup();
					    _appInject.UIService.ShowLanmezaConnectPopup(LanmezaConnectPopupType.LanmezaConnectionFailed);
				    }
				    break;
			    default:
				    {
					    _appInject.UIService.HideLoadingPopup();
				    }
				    break;
		    }
	    }

	    private void ServerCommands_LoginSuccess()
	    {
		    _appInject.UIService.HideLoadingPopup();
		    // A successful login re-syncs map progress, avatar and friends from the newly loaded
		    // data.
		    SynchronizationLevelProgress();
	    }

	    private void ServerCommands_LoginFail()
	    {
		    _appInject.UIService.HideLoadingPopup();
		    _appInject.UIService.ShowLanmezaConnectPopup(LanmezaConnectPopupType.LanmezaConnectionFailed);
	    }

	    private void MapNode_Clicked(NodeController mapNode)
		{
			SelectLevel(mapNode.Idx);
		}

		private void SelectLevel(int levelIdx)
		{
			// Rejects indexes past DefaultNumberLevels and locked levels; e.g. with
			// LastUnlockedLevel 3, indexes 0 to 2 pass and index 3 (level 4) is refused.
			if (levelIdx >= Models.LevelModel.DefaultNumberLevels)
			{
				return;
			}
			if (levelIdx + 1 > _currentPlayer.LastUnlockedLevel)
			{
				return;
			}
			
			var levelNumber = GetLevelNumber(levelIdx);

			// Without lives the get-lives popup is shown instead of the level target popup.
			if (_appInject.ClientService.HasLifes())
			{
				StartCoroutine(ShowLevelTargetPopupWithDelay(levelNumber, 0.1f));
			}
			else
			{
				_appInject.UIService.ShowGetLivesPopup();
			}
		}
		
		private IEnumerator ShowLevelTargetPopupWithDelay(int levelNumber, float delay)
		{
			var levelTarget = _appInject.ClientService.GetTarget(levelNumber);
			
			// Level number and target are stored before the popup appears; LoadingInGameState
			// later reads LevelNumber from this model.
			_appInject.InGameModel.LevelNumber = levelNumber;
			_appInject.InGameModel.LevelTarget = levelTarget;

			_levelTargetPopup.SetType(LevelTargetPopupType.PreLevel);
			
			yield return new WaitForSeconds(delay);

			_appInject.UIService.Show(_levelTargetPopup);
		}

		/// <summary>
		/// Node indexes are zero-based and level numbers one-based, so index 0 is level 1.
		/// </summary>
		private int GetLevelNumber(int mapNodeIndex)
		{
			return mapNodeIndex + 1;
		}

		private void SetupMapCamera()
		{
		    var cameraSize = _appInject.SettingsCommands.GetCameraSettings();
            
            _lobbyController.UpdateMapCamera(cameraSize);
        }

		private void SetupMapLevelNodes()
		{
		    var mapNodes = _lobbyController.MapNodes;
			
		    for (var i = 0; i < mapNodes.Length; ++i)
			{
		        var mapNode = mapNodes[i];
				var levelNumber = GetLevelNumber(mapNode.Idx);

				// Each node gets the previous node for its path; the first node is given itself.
				mapNode.SetPath(i > 0 ? mapNodes[i - 1] : mapNode);

                var level = _appInject.LevelsCommands.GetLevel(levelNumber);

				// No level data leaves the node Locked with 0 stars; completed gives Completed;
				// current gives Current only when no avatar move is pending; anything else is
				// Locked.
				var nodeType = NodeController.NodeType.Loked;
				var amountStars = 0;

                if (level != null)
                {
	                amountStars = level.AmountStars;
	                if (level.IsCompleted)
	                {
		                nodeType = NodeController.NodeType.Completed;
	                }
	                else if (level.IsCurrent && !_currentPlayer.IsMoveToNextNode)
                    {
	                    nodeType = NodeController.NodeType.Current;
                    }
                    else
                    {
	                    nodeType = NodeController.NodeType.Loked;
                    }
                }
                
	            mapNode.SetLevel(levelNumber, nodeType, amountStars);
	            
				mapNode.NodeClicked += MapNode_Clicked;
			    
			    // Friend counts start at 0 here; SetupMapPlayerFriends runs afterwards and sets
			    // the real counts.
			    mapNodes[i].ShowFriends(0);
			}
		}

	    private void LobbyWindow_UpdateMapLevelNodes()
	    {
		    // The level target popup is hidden because node states and unlocked level may change
		    // below.
		    _appInject.UIService.Hide(_levelTargetPopup);
		    
		    var mapNodes = _lobbyController.MapNodes;
		    for (var i = 0; i < mapNodes.Length; ++i)
		    {
			    var mapNode = mapNodes[i];
			    var levelNumber = GetLevelNumber(mapNode.Idx);
			    
			    var level = _appInject.LevelsCommands.GetLevel(levelNumber);
			    
			    var nodeType = NodeController.NodeType.Loked;
			    var amountStars = 0;
			    if (level != null)
			    {
				    amountStars = level.AmountStars;
				    if (level.IsCompleted)
				    {
					    nodeType = NodeController.NodeType.Completed;
				    }
				    else if (level.IsCurrent && !_currentPlayer.IsMoveToNextNode)
				    {
					    nodeType = NodeController.NodeType.Current;
				    }
				    else
				    {
					    nodeType = NodeController.NodeType.Loked;
				    }
			    }
                
			    mapNode.SetLevel(levelNumber, nodeType, amountStars);

			    // Запись новго последнего пройденного уровня
			    var isLastLevel = levelNumber == _currentPlayer.LastUnlockedLevel;
			    var isCompletedLevel = _appInject.LevelModel.GetLevel(levelNumber).IsCompleted;
			    var hasNextLevel = levelNumber < _appInject.LevelModel.NumberLevels;
			    
			    // Example: LastUnlockedLevel 4, level 4 completed and 10 levels present gives 5;
			    // with nodes in ascending level order, level 5 is then checked in the same pass,
			    // so several levels can unlock in one call.
			    if (isLastLevel && isCompletedLevel && hasNextLevel)
			    {
				    _currentPlayer.LastUnlockedLevel = levelNumber + 1;
			    }
		    }
		    
		    // After the loop, focus and avatar go to the possibly advanced last unlocked node, and
		    // the player is saved locally.
		    var lastUnlockedLevelIdx = _currentPlayer.LastUnlockedLevel - 1;
		    mapNodes[lastUnlockedLevelIdx].SetFocusAtNode();
		    mapNodes[lastUnlockedLevelIdx].SetPlayerToNode();
		    
		    _appInject.PlayerCommands.SaveLocalPlayer(true);
	    }
	    
	    private void FocusMapToNode()
        {
	        // Example: LastUnlockedLevel 3 gives index 2; while IsMoveToNextNode is set, the
	        // avatar is placed on index 1 so MovePlayerAvatar can later move it to index 2.
	        var selectPlayerIndex = _currentPlayer.LastUnlockedLevel - 1;
	        
	        var mapNodes = _lobbyController.MapNodes;
	        if (selectPlayerIndex < 0 || selectPlayerIndex >= mapNodes.Length)
	        {
		        return;
	        }

	        mapNodes[selectPlayerIndex].SetFocusAtNode();

	        if (_currentPlayer.IsMoveToNextNode)
	        {
				_lobbyController.MapNodes[selectPlayerIndex - 1].SetPlayerToNode();
	        }
	        else
	        {
		        mapNodes[selectPlayerIndex].SetPlayerToNode();
	        }
        }
		
		private void SetupPlayerAvatar()
		{
			var selectPlayerIndex = _currentPlayer.LastUnlockedLevel - 1;
		    
			var mapNodes = _lobbyController.MapNodes;
			if (selectPlayerIndex < 0 || selectPlayerIndex >= mapNodes.Length)
			{
				return;
			}

			// The avatar image goes on the last unlocked node, the same index FocusMapToNode uses.
			mapNodes[selectPlayerIndex].SetPlayerImage(_currentPlayer.Avatar);
		}

		private void MovePlayerAvatar()
		{
			var selectPlayerIndex = _currentPlayer.LastUnlockedLevel - 1;
		    
			var mapNodes = _lobbyController.MapNodes;
			if (selectPlayerIndex < 0 || selectPlayerIndex >= mapNodes.Length)
			{
				return;
			}

			// Acts only while a move is pending: the target node shows Locked during the move, the
			// arrival handler is hooked if IsActivateNextLevel is set, and that flag is then
			// cleared.
			if (_currentPlayer.IsMoveToNextNode)
			{
				mapNodes[selectPlayerIndex].SetType(NodeController.NodeType.Loked);
				mapNodes[selectPlayerIndex].MovePlayerToNode();

				if (_currentPlayer.IsActivateNextLevel)
				{
					mapNodes[selectPlayerIndex].NodePlayerArrived += NodeController_PlayerArrived;
				}
				_currentPlayer.IsActivateNextLevel = false;
			}
		}

		private void SetupMapPlayerFriends()
		{
			if (!_appInject.LanmezaCommands.IsLanmezaConnected())
			{
				return;
			}
			
			var allFriends = _appInject.ClientService.GetFriendsAllFriends();
		    
			// First pass counts friends per last unlocked level, skipping friends at level 0.
			var mapLevels = new Dictionary<int, int>();
		    
			for (var i = 0; i < allFriends.Count; i++)
			{
				var lastLevel = allFriends[i].LastUnlockedLevel;
				if (lastLevel == 0)
				{
					continue;
				}
			    
				if (mapLevels.ContainsKey(lastLevel))
				{
					mapLevels[lastLevel]++;
				}
				else
				{
					mapLevels.Add(lastLevel, 1);
				}
			}

			var mapNodes = _lobbyController.MapNodes;

			// Second pass uses each level's count once: the first friend found at a level sets the
			// node and marks the entry -1, so later friends there are skipped; e.g. two friends at
			// level 4 give node index 3 a count of 2 and the first friend's data.
			for (var i = 0; i < allFriends.Count; i++)
			{
				var selectFriendIndex = allFriends[i].LastUnlockedLevel - 1;
			    
				if (selectFriendIndex > 0)
				{
					var friendsCount = 0;
					if (mapLevels.ContainsKey(selectFriendIndex + 1))
					{
						if (mapLevels[selectFriendIndex + 1] == -1)
						{
							continue;
						}
						friendsCount = mapLevels[selectFriendIndex + 1];
						mapLevels[selectFriendIndex + 1] = -1;
					}
				
					mapNodes[selectFriendIndex].ShowFriends(friendsCount);
					mapNodes[selectFriendIndex].SetFriend(allFriends[i]);
				}
			}
		}

	    private void RateUsPopup_Hiding()
	    {
		    // When rate-us closes, the reward popup follows if one is pending; otherwise the flow
		    // goes to ActivateLevel.
		    if (_appInject.RewardModel.IsNeedReward)
		    {
			    _appInject.UIService.ShowRewardPopup(RewardPopupTypes.NotificationAndReceive);
		    }
		    else
		    {
			    ActivateLevel();
		    }
	    }
	    
	    private void RewardPopup_Hiding()
		{
			ActivateLevel();
		}

		private void ActivateLevel()
		{
			// The avatar move runs first; a level is auto-selected only when no move is pending
			// and tutorial levels are active, since during a move the arrival handler triggers the
			// node instead.
			MovePlayerAvatar();

			var localTutorialLevels = _appInject.ClientService.IsTutorialLevels();
			if (!_currentPlayer.IsMoveToNextNode)
			{
				if (localTutorialLevels)
				{
					var nextLevelNode = _lobbyController.MapNodes[_currentPlayer.LastUnlockedLevel - 1];
					SelectLevel(nextLevelNode.Idx);
				}
			}
		}
		#region UI

		private void SynchronizationLevelProgress()
		{
			// Node states are refreshed first so the avatar and friends use the updated
			// LastUnlockedLevel.
			LobbyWindow_UpdateMapLevelNodes();
			SetupPlayerAvatar();
			SetupMapPlayerFriends();

			CheckHardTutorial();
			
			_appInject.LanmezaDownloadDataCompletedSignal.Dispatch();
			
			_appInject.UIService.HideLoadingPopup();

			// The inbox popup is shown again only when it is already active, so it reflects the
			// newly loaded data.
			if (_appInject.UIService.InboxMessagesPopup.isActiveAndEnabled)
			{
				_appInject.UIService.ShowInboxMessagesPopup();
			}
		}
		
		private void CheckHardTutorial()
		{
			// Completing the hard tutorial shows the resources panel and the settings and social
			// panels; otherwise they are hidden. The message count is set in both cases.
			if (_appInject.TutorialCommands.IsTutorialCompleteByCategory(TutorialCategoryType.Hard))
			{
				_appInject.UIService.ResourcesPanel.SetupPanels(true, true, true);
				_appInject.UIService.Show(_appInject.UIService.ResourcesPanel);
            
				_lobbyWindow.SetSettingsPanelActive(true);
				_lobbyWindow.SetSocialPanelActive(true);
			}
			else
			{
				_appInject.UIService.Hide(_appInject.UIService.ResourcesPanel);
            
				_lobbyWindow.SetSettingsPanelActive(false);
				_lobbyWindow.SetSocialPanelActive(false); 
			}

			_lobbyWindow.SetMessagesCount(_appInject.GiftsModel.IncomingGiftsCount);
		}

	    private void App_BackButtonPressed()
	    {
			// Back presses are ignored while the UI tutorial runs.
			if (_appInject.TutorialModel.IsUITutorialEnabled)
			{
				return;
			}
			
		    UIService uiService = _appInject.UIService;
		    // Precedence is: close the top popup (except the loading and no-internet popups, and
		    // the level target popup before the hard tutorial is done), else close the settings
		    // panel, else ask to quit.
		    if (uiService.HasOpenedPopups())
		    {
			    UIPopupView currentPopup = uiService.GetCurrentPopup();
			    if (currentPopup == uiService.LoadingPopup)
			    {
				    return;
			    }
				if (currentPopup == uiService.NoInternetConnectionPopup)
				{
					return;
				}
				
				if (currentPopup == uiService.LevelTargetPopup)
				{
					bool inHardComplite = _appInject.TutorialCommands.IsTutorialCompleteByCategory(TutorialCategoryType.Hard);
					if (!inHardComplite) 
					{ 
						return;
					}
				}

			    uiService.HideCurrentPopup();
		    }
            else if(_lobbyWindow.SettingsPanel.IsSettingsPanelVisible)
            {
                _lobbyWindow.HideSettingsPanel();
            }
		    else
		    {
				uiService.Show(uiService.QuitGamePopup);			    
			}
	    }
	    #endregion

	    #endregion
    }
}
