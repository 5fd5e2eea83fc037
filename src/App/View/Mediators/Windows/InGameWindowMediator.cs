/*
 * Drives the in-game HUD window. Activation wires the window and powerup-panel events and caches
 * the progress, goal and powerup panels. Every time the window shows, it reads the core's current
 * target, fills the background and panels, and subscribes to game and player signals; Hided
 * removes those listeners. The signals then update moves, score, goal counters, powerup counts and
 * selection, and a restart refills the progress and goal panels. The flags _powerUpClicked and
 * _powerUpActivated link a user toggle to the activation and deactivation signals that follow it,
 * and together they decide whether a powerup is spent.
 */
namespace Modules.App.View.Mediators.Windows
{
	using System.Collections.Generic;
	using UnityEngine;
	using m3core.v3.api;
	using m3core.v3.cmp;
	using m3core.v3.game.api;
	using m3core.v3.type;
	using Modules.App.Data.Powerups;
	using Modules.App.Data.Rewards;
	using Modules.App.View.Mediators.Base;
	using Modules.App.View.UI.Panels;
	using Modules.App.View.UI.Popups;
	using Modules.App.View.UI.Windows;
	using Modules.Game.Core.Data.Types.Enum.Player;
	using Modules.Game.Core.Context.Scope.Signals;
	using Modules.App.Services.Const;
	using GoalElementType = App.View.UI.Panels.GoalElementType;
	using Modules.App.Helpers;

	public class InGameWindowMediator : WindowViewMediator
	{
		private InGameWindow _inGameWindow;
		private ProgressPanel _progressPanel;
		private PowerupPanel _powerupPanel;
		private GoalPanel _goalPanel;

		/// <summary>
		/// Held from Showing to Hided so that Hided removes the listeners from the same scope they
		/// were added to; it is then set to null.
		/// </summary>
		private EventSignalScope _gameEventsScope;

		/// <summary>
		/// Re-read on every Showing. SetupProgressPanel and SetupGoalPanel read it, including on
		/// restart, so they depend on Showing having run first.
		/// </summary>
		private ITarget _target;

		/// <summary>
		/// Set on each toggle click to whether no powerup was active at that moment, and cleared on
		/// deactivation.
		/// </summary>
		private bool _powerUpClicked;
		/// <summary>
		/// Set only by a successful activation signal and cleared on deactivation.
		/// </summary>
		private bool _powerUpActivated;


		public InGameWindowMediator()
		{
		}

		protected override void Activation()
		{
			_inGameWindow = (InGameWindow)_view;

			_inGameWindow.Showing += InGameWindow_Showing;
			_inGameWindow.Hided += InGameWindow_Hided;

			_inGameWindow.RestartClicked += InGameWindow_Restart;

			// The settings panel type is set once per activation, not on each show.
			_inGameWindow.SetupSettingsPanel(SettingsPanelType.InGameSettings);

			_progressPanel = _inGameWindow.ProgressPanel;
			_goalPanel = _inGameWindow.GoalPanel;
			_powerupPanel = _inGameWindow.PowerupPanel;

			_powerupPanel.PowerupClicked += PowerupPanel_PowerupClicked;
			_powerupPanel.AddPowerupClicked += PowerupPanel_AddPowerupClicked;
		}

		protected override void Deactivation()
		{
			// Only panel and window events are removed here. Game and player signal listeners are
			// removed in Hided.
			_powerupPanel.PowerupClicked -= PowerupPanel_PowerupClicked;
			_powerupPanel.AddPowerupClicked -= PowerupPanel_AddPowerupClicked;

			_powerupPanel = null;
			_goalPanel = null;
			_progressPanel = null;

			_inGameWindow.Showing -= InGameWindow_Showing;
			_inGameWindow.Hided   -= InGameWindow_Hided;

			_inGameWindow.RestartClicked -= InGameWindow_Restart;

			_inGameWindow = null;
		}

		private void InGameWindow_Showing()
		{
			// The target must be fetched before the Setup calls below, because they read it.
			_target = _appInject.GameController.CoreConfigurator.core.target;

			SetupBackground();
			SetupProgressPanel();
			SetupPowerupPanel();
			SetupGoalPanel();

			_gameEventsScope = _appInject.GameController.GameEventScope;

			_gameEventsScope.PlayerScoresCountChangedSignal.AddListener(Game_PlayerScoresCountChanged);
			_gameEventsScope.PlayerMovesCountChangedSignal.AddListener(Game_PlayerMovesCountChanged);

			_gameEventsScope.TargetScoresProgressChangedSignal.AddListener(Game_TargetScoresProgressChanged);
			_gameEventsScope.TargetFloorsProgressChangedSignal.AddListener(Game_TargetFloorsProgressChanged);
			_gameEventsScope.TargetElementsProgressChangedSignal.AddListener(Game_TargetElementsProgressChanged);

			_gameEventsScope.PowerUpActivationSuccessSignal.AddListener(Game_PowerUpActivationSuccess);
			_gameEventsScope.PowerUpDeactivationSuccessSignal.AddListener(Game_PowerUpDeactivationSuccess);

			_appInject.PlayerPowerupsChangedSignal.AddListener(Player_PowerupsChanged);
			_appInject.PlayerPowerupsAllowedSignal.AddListener(Player_PowerupsAllowed);

			_appInject.UIService.ResourcesPanel.SetupPanels(false, true, false);
		}

		private void InGameWindow_Hided()
		{
			// Undoes Showing: clears the background and settings panel, then removes every
			// listener that Showing added.
			_inGameWindow.ClearBackgroundSprite();
			_inGameWindow.HideSettingsPanel();

			_gameEventsScope.PlayerScoresCountChangedSignal.RemoveListener(Game_PlayerScoresCountChanged);
			_gameEventsScope.PlayerMovesCountChangedSignal.RemoveListener(Game_PlayerMovesCountChanged);

			_gameEventsScope.TargetScoresProgressChangedSignal.RemoveListener(Game_TargetScoresProgressChanged);
			_gameEventsScope.TargetFloorsProgressChangedSignal.RemoveListener(Game_TargetFloorsProgressChanged);
			_gameEventsScope.TargetElementsProgressChangedSignal.RemoveListener(Game_TargetElementsProgressChanged);

			_gameEventsScope.PowerUpActivationSuccessSignal.RemoveListener(Game_PowerUpActivationSuccess);
			_gameEventsScope.PowerUpDeactivationSuccessSignal.RemoveListener(Game_PowerUpDeactivationSuccess);

			_gameEventsScope = null;

			_appInject.PlayerPowerupsChangedSignal.RemoveListener(Player_PowerupsChanged);
			_appInject.PlayerPowerupsAllowedSignal.RemoveListener(Player_PowerupsAllowed);
		}

		/// <summary>
		/// The target is not re-read, so both panels are refilled from the target object fetched at
		/// the last Showing. The background and powerup panel are left as they are.
		/// </summary>
		private void InGameWindow_Restart()
		{
			SetupProgressPanel();
			SetupGoalPanel();
		}

		/// <summary>
		/// Resolves the level number to its journey, the journey number to an in-game environment,
		/// and that environment's sprite keys to header and footer sprites.
		/// </summary>
		private void SetupBackground()
		{
			int levelNumber = _appInject.InGameModel.LevelNumber;
			var curJourney = _appInject.JourneyModel.GetJourney(levelNumber);
			int journeyNumber = curJourney.Number;

			var env = _appInject.EnvironmentModel.GetInGameEnvironmentByNumber(journeyNumber);

			Sprite headerSprite = _appInject.SpriteProvider.Get(env.HeaderSprite);
			Sprite footerSprite = _appInject.SpriteProvider.Get(env.FooterSprite);

			_inGameWindow.SetBackgroundSprite(headerSprite, footerSprite);
		}

		private void SetupProgressPanel()
		{
			TrSetting scoresTargetSetting = _target.findSetting(TypeTrSetting.USER_SCORE);
			TrLimitation limitation = _target.limitation;

			// A nonzero current value wins. For example, currentValue 12 shows 12, while
			// currentValue 0 with baseValue 25 shows 25.
			int movesCount = limitation.currentValue != 0? limitation.currentValue : limitation.baseValue;
			// The first three star borders are indexed, so a list with fewer entries throws
			// ArgumentOutOfRangeException.
			List<StarBorder> starsBorders = _target.stars;

			_progressPanel.Setup(scoresTargetSetting.collected, movesCount, new int[]
			{
				starsBorders[0].numberPoints,
				starsBorders[1].numberPoints,
				starsBorders[2].numberPoints
			});
		}

		public void SetupPowerupPanel()
		{
			// GetValues returns every PowerUpType value, including None, which the loop skips.
			PowerUpType[] powerups = (PowerUpType[])System.Enum.GetValues(typeof(PowerUpType));
			int levelNumber = _appInject.InGameModel.LevelNumber;

			// check if we need to blocking some powerup on tutorial levels
			PowerUpType blockedPowerup = _appInject.TutorialCommands.CheckPowerUpTutorialLevel(levelNumber);
			for (int i = 0; i < powerups.Length; i++)
			{
				PowerUpType powerupType = powerups[i];
				if (powerupType == PowerUpType.None)
					continue;

				int amoutPowerup = _appInject.PowerupsCommands.GetFullAmountPowerUp(powerupType);

				_powerupPanel.SetSelectionOfPowerupItemActive(powerups[i], false);
				_powerupPanel.SetPowerupItemCount(powerups[i], amoutPowerup);
				// A powerup is shown active if it is allowed or if it is the tutorial powerup. For
				// example, a tutorial powerup X that is not allowed still gets true.
				_powerupPanel.SetPowerupItemActive(powerups[i], _appInject.PowerupsCommands.IsAllowedPowerUp(powerupType) || powerups[i] == blockedPowerup);
			}

			// Raycasts on the powerups are turned off only when the level has a tutorial powerup
			// and that level's tutorial is not yet completed.
			if ((blockedPowerup != PowerUpType.None) && !_appInject.TutorialCommands.HasTutorialCompleted(levelNumber))
			{
				_inGameWindow.SetEnableRaycastForPowerups(false);
			}
		}

		public void SetupGoalPanel()
		{
			TypeTarget targetType = _target.type;
			// The panel layout follows the target type. Target types with no case below get only
			// this layout setup.
			_goalPanel.Setup(targetType.GetGoalPanelType());

			List<TrSetting> settings = _target.configuration;
			switch (targetType)
			{
				case TypeTarget.CLEAR_FLOOR:
					TrSetting floorSettings = settings.Find(setting => setting.type == TypeTrSetting.FLOOR);
					_goalPanel.SetupGoalElement(GoalElementType.FloorElement, floorSettings.leftOfCollected, floorSettings.complete);
					break;
				case TypeTarget.RECIPE:
				case TypeTarget.RECIPE_SPECIAL:
					// Only required ELEMENT settings get goal slots. Each one is mapped by its
					// component to a goal element type.
					List<TrSetting> componentSettings = settings.FindAll(setting => setting.type == TypeTrSetting.ELEMENT && !setting.optional);
					for (int i = 0, length = componentSettings.Count; i < length; i++)
					{
						TrSetting item = componentSettings[i];

						GoalElementType elementType = item.component.GetGoalElementType();

						_goalPanel.SetupGoalElement(elementType, item.leftOfCollected, item.complete);
					}
					break;
				// A score target shows the remaining score as text and hides the done image.
				case TypeTarget.HIGHT_SCORE:
					TrSetting scoresSetting = settings.Find(setting => setting.type == TypeTrSetting.SCORE);
					_goalPanel.SetGoalScoreTextActive(true);
					_goalPanel.SetScoreDoneImageActive(false);
					_goalPanel.SetGoalScoreTextValue(scoresSetting.leftOfCollected);
					break;
			}
		}

		private void Player_PowerupsChanged(PowerUpType powerupType, int powerupCount)
		{
			_powerupPanel.SetPowerupItemCount(powerupType, powerupCount);
		}

		private void Player_PowerupsAllowed(PowerUpType powerupType, bool value)
		{
			_powerupPanel.SetPowerupItemActive(powerupType, value);
		}

		/// <summary>
		/// With a zero full amount, the click goes to the add-powerup flow and returns without
		/// toggling anything.
		/// </summary>
		private void PowerupPanel_PowerupClicked(PowerUpType powerupType)
		{
			_appInject.SoundService.PlayClickSfx();
			if (_appInject.PowerupsCommands.GetFullAmountPowerUp(powerupType) == 0)
			{
				PowerupPanel_AddPowerupClicked(powerupType);
				return;
			}

			// If nothing is active, the flag becomes true, so the next deactivation may spend the
			// powerup. If a powerup is already active, it becomes false, and that deactivation
			// spends nothing.
			_powerUpClicked = !_powerUpActivated;
			_appInject.GameController.TogglePowerUp(powerupType.GetPowerupType());
		}

		/// <summary>
		/// Both branches choose what the purchase popup will offer before showing it: a
		/// soft-tutorial reward plus a tutorial-started dispatch, or the store purchase for this
		/// powerup.
		/// </summary>
		private void PowerupPanel_AddPowerupClicked(PowerUpType powerupType)
		{
			_appInject.SoundService.PlayClickSfx();
			// The tutorial branch needs all three conditions: the game tutorial is enabled, its
			// type is POWER_UP_BUY, and the level check passes for this powerup.
			if(_appInject.TutorialModel.IsGameTutorialEnabled &&
			   _appInject.TutorialModel.TypeTutorial == TypeTutorial.POWER_UP_BUY &&
			   _appInject.TutorialCommands.CheckPowerUpTutorialLevel(_appInject.InGameModel.LevelNumber, powerupType))
			{
				_appInject.RewardModel.CurrentReward = _appInject.RewardModel.GetRewardByTypeAndActionType(powerupType.GetPowerupPurchaseType(), RewardForActionType.PowerUpInSoftTutorial);
				_appInject.UITutorialStartedSignal.Dispatch();
			}
			else
			{
				_appInject.StoreModel.CurrentPurchase = _appInject.StoreModel.GetPurchaseByType(powerupType.GetPowerupPurchaseType());
			}
			_appInject.UIService.ShowPowerupPurchasePopup();
		}

		/// <summary>
		/// Only the new moves count is used, and the delta and change type are ignored.
		/// </summary>
		private void Game_PlayerMovesCountChanged(int movesCount, int deltaCount, MovesChangeType movesChangeType)
		{
			_progressPanel.SetMovesCount(movesCount, true);
		}

		/// <summary>
		/// Only the score count is used, and the star arguments are ignored.
		/// </summary>
		private void Game_PlayerScoresCountChanged(int scoresCount, bool starsWasChecked,
			List<int> checkedStars, bool allStarsChecked)
		{
			_progressPanel.SetScoreValue(scoresCount);
		}

		private void Game_TargetElementsProgressChanged(GElement element, TrSetting targetProgress)
		{
			// Converts the element's board coordinate to world space, projects it to the screen
			// through the game-field camera, then back into the window camera's world space. This
			// lets the goal panel place its effect over the board element.
			GoalElementType elementType = targetProgress.component.GetGoalElementType();
			Vector2 elementWorldPosition = _appInject.GameController.GetCoordWorldPosition(element.position);
			Vector3 worldPos = new Vector3(elementWorldPosition.x, elementWorldPosition.y, 0);
			Vector3 screenPos = _inGameWindow.GameFieldCamera.WorldToScreenPoint(worldPos);
			worldPos = _inGameWindow.CameraWindow.ScreenToWorldPoint(screenPos);
			elementWorldPosition.x = worldPos.x;
			elementWorldPosition.y = worldPos.y;

			int leftOfCollected = targetProgress.leftOfCollected;
			// While items remain, the count is updated at the element's position. At zero or
			// below, the done image is shown there instead.
			if (leftOfCollected > 0)
			{
				_goalPanel.SetElementGoalCountTextValue(elementType, elementWorldPosition, leftOfCollected);
			}
			else
			{
				_goalPanel.SetElementDoneImageActive(elementType, elementWorldPosition, true);
			}
		}

		/// <summary>
		/// Floor progress carries no position, so Vector2.zero is passed. When nothing remains, the
		/// count text is hidden before the done image is shown.
		/// </summary>
		private void Game_TargetFloorsProgressChanged(GSubstrate floor, TrSetting targetProgress)
		{
			GoalElementType elementType = GoalElementType.FloorElement;
			int leftOfCollected = targetProgress.leftOfCollected;
			if (leftOfCollected > 0)
			{
				_goalPanel.SetElementGoalCountTextValue(elementType, Vector2.zero, leftOfCollected);
			}
			else
			{
				_goalPanel.SetElementGoalCountTextActive(elementType, false);
				_goalPanel.SetElementDoneImageActive(elementType, Vector2.zero, true);
			}
		}

		private void Game_TargetScoresProgressChanged(int scores, TrSetting targetProgress)
		{
			int leftOfCollected = targetProgress.leftOfCollected;
			// While score remains, the text shows the amount left. At zero or below, the text is
			// swapped for the done image.
			if (leftOfCollected > 0)
			{
				_goalPanel.SetGoalScoreTextValue(targetProgress.leftOfCollected);
			}
			else
			{
				_goalPanel.SetGoalScoreTextActive(false);
				_goalPanel.SetScoreDoneImageActive(true);
			}
		}

		/// <summary>
		/// Signals with isActivated false are ignored. A successful activation highlights the item
		/// and marks it active for the deactivation check.
		/// </summary>
		private void Game_PowerUpActivationSuccess(TypePower typePower,	bool isActivated, bool needValidate)
		{
			if (!isActivated)
				return;

			PowerUpType type = typePower.GetPowerupType();
			_powerupPanel.SetSelectionOfPowerupItemActive(type, true);

			_powerUpActivated = true;
		}

		private void Game_PowerUpDeactivationSuccess(TypePower typePower)
		{
			PowerUpType type = typePower.GetPowerupType();
			// The powerup is spent only when the user switched it on and activation succeeded.
			// Offline, it is spent through PowerupsCommands. Online, the model's amount is
			// dispatched, which refreshes the count through Player_PowerupsChanged while this
			// window listens.
			if (_powerUpClicked && _powerUpActivated)
			{
				if (!App.Services.Network.NetworkService.IsConnect())
				{
					_appInject.PowerupsCommands.SpendPowerUp(type);
				}
				else
				{
					_appInject.PlayerPowerupsChangedSignal.Dispatch(type, _appInject.PowerUpModel.GetAmountPowerUp(type));
				}
			}
			// Every deactivation clears the selection and both flags, whether or not a powerup was
			// spent.
			_powerupPanel.SetSelectionOfPowerupItemActive(type, false);


			_powerUpClicked = false;
			_powerUpActivated = false;
		}

		/// <summary>
		/// Picks LoseLife only when the limitation reports a step taken and the client service's
		/// IsTakeLife is set. Every other case gets DontLoseLife.
		/// </summary>
		private void ShowQuitLevelPopup()
		{
			QuitLevelPopupType popupType;
			if (_target.limitation.isTakeStep() && _appInject.ClientService.IsTakeLife)
			{
				popupType = QuitLevelPopupType.LoseLife;
			}
			else
			{
				popupType = QuitLevelPopupType.DontLoseLife;
			}
			_appInject.UIService.ShowQuitLevelPopup(popupType);
		}
	}
}
