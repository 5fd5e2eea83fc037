/*
 * Connects the debug cheats panel to the cheat commands, the player-change signals, the life timer
 * and the on-screen FPS counter. Activation wires each panel button to a handler that makes one
 * CheatsCommands call, with a fixed amount where one applies. Activation also subscribes to the
 * client service's life timer for the mediator's whole active life. Showing fills in the
 * environment and version line and the timer, then listens for life, coin and social point
 * changes, which is how the results of the cheat commands reach the panel. Hiding stops that
 * listening.
 */
using CodeStage.AdvancedFPSCounter;
using Modules.App.View.Mediators.Base;
using Modules.App.View.UI.Panels.Cheats;
using UnityEngine;

public class CheatsPanelMediator : PanelViewMediator
{
	#region Private properties

	private CheatsPanel _cheatsPanel;

	#endregion

	#region Protected properties

	protected override void Activation()
	{
		_cheatsPanel = (CheatsPanel) _view;
		_cheatsPanel.Showing += CheatsPanel_Showing;
		_cheatsPanel.Hided += CheatsPanel_Hided;

		_cheatsPanel.AddLifeButtonClicked += CheatPanel_AddLifeClicked;
		_cheatsPanel.RemoveLifeButtonClicked += CheatPanel_RemoveLifeClicked;
		_cheatsPanel.ResetAllLifeButtonClicked += CheatPanel_ResetAllLifesClicked;
		_cheatsPanel.Add10CoinsButtonClicked += CheatPanel_Add10CoinsClicked;
		_cheatsPanel.Remove10CoinsButtonClicked += CheatPanel_Remove10CoinsClicked;
		_cheatsPanel.Add100CoinsButtonClicked += CheatPanel_Add100CoinsClicked;
		_cheatsPanel.Remove100CoinsButtonClicked += CheatPanel_Remove100CoinsClicked;
		_cheatsPanel.ResetAllCoinsButtonClicked += CheatPanel_ResetAllCoinsClicked;
		_cheatsPanel.Add10SPButtonClicked += CheatPanel_Add10SPClicked;
		_cheatsPanel.Remove10SPButtonClicked += CheatPanel_Remove10SPClicked;
		_cheatsPanel.ResetAllSPButtonClicked += CheatPanel_ResetAllSPClicked;
		_cheatsPanel.UnlockNextLevelButtonClicked += CheatPanel_UnlockNextLevelClicked;
		_cheatsPanel.UnlockAllLevelsButtonClicked += CheatPanel_UnlockAllLevelsClicked;
		_cheatsPanel.ResetCurrentLevelButtonClicked += CheatPanel_ResetCurrentLevelClicked;
		_cheatsPanel.ResetAllLevelsButtonClicked += CheatPanel_ResetAllLevelsClicked;
		_cheatsPanel.ResetProgressButtonClicked += CheatPanel_ResetProgressClicked;
		_cheatsPanel.Add3PowerUpsButtonClicked += CheatPanel_Add3PowerUpsClicked;
		_cheatsPanel.ResetAllPowerUpsButtonClicked += CheatPanel_ResetAllPowerUpsClicked;
		_cheatsPanel.OpenCheatPanelButtonClicked += CheatPanel_OpenCheatPanelClicked;
		_cheatsPanel.CloseCheatPanelButtonClicked += CheatPanel_CloseCheatPanelClicked;
		_cheatsPanel.ToggleSystemInfoPanelButtonClicked += CheatPanel_ToggleSystemInfoPanelClicked;
		_cheatsPanel.ChangeAllowedPowerUpRemoveOneClicked += CheatPanel_PowerUpRemoveOne;
		_cheatsPanel.ChangeAllowedPowerUpRemoveLineClicked += CheatPanel_PowerUpRemoveLine;
		_cheatsPanel.ChangeAllowedPowerUpSwapClicked += CheatPanel_PowerUpSwap;
		_cheatsPanel.ChangeAllowedPowerUpRemoveRect3x3Clicked += CheatPanel_PowerUpArea3;
		_cheatsPanel.ChangeAllowedPowerUpShuffleClicked += CheatPanel_PowerUpShuffle;
		
		// Unlike the player signals, the timer event is bound here rather than on show, so the
		// panel's timer keeps updating while hidden. Deactivation removes it.
		_appInject.ClientService.UpdateTimerOfLifes += UpdateTimerOfLife;
	}

	protected override void Deactivation()
	{
		_cheatsPanel.Showing -= CheatsPanel_Showing;
		_cheatsPanel.Hided -= CheatsPanel_Hided;
		// Called directly because the Hided subscription was just removed. It drops the signal
		// listeners in case the panel is still showing when deactivated.
		CheatsPanel_Hided();
		
		_cheatsPanel.AddLifeButtonClicked -= CheatPanel_AddLifeClicked;
		_cheatsPanel.RemoveLifeButtonClicked -= CheatPanel_RemoveLifeClicked;
		_cheatsPanel.ResetAllLifeButtonClicked -= CheatPanel_ResetAllLifesClicked;
		_cheatsPanel.Add10CoinsButtonClicked -= CheatPanel_Add10CoinsClicked;
		_cheatsPanel.Remove10CoinsButtonClicked -= CheatPanel_Remove10CoinsClicked;
		_cheatsPanel.Add100CoinsButtonClicked -= CheatPanel_Add100CoinsClicked;
		_cheatsPanel.Remove100CoinsButtonClicked -= CheatPanel_Remove100CoinsClicked;
		_cheatsPanel.ResetAllCoinsButtonClicked -= CheatPanel_ResetAllCoinsClicked;
		_cheatsPanel.Add10SPButtonClicked -= CheatPanel_Add10SPClicked;
		_cheatsPanel.Remove10SPButtonClicked -= CheatPanel_Remove10SPClicked;
		_cheatsPanel.ResetAllSPButtonClicked -= CheatPanel_ResetAllSPClicked;
		_cheatsPanel.UnlockNextLevelButtonClicked -= CheatPanel_UnlockNextLevelClicked;
		_cheatsPanel.UnlockAllLevelsButtonClicked -= CheatPanel_UnlockAllLevelsClicked;
		_cheatsPanel.ResetCurrentLevelButtonClicked -= CheatPanel_ResetCurrentLevelClicked;
		_cheatsPanel.ResetAllLevelsButtonClicked -= CheatPanel_ResetAllLevelsClicked;
		_cheatsPanel.ResetProgressButtonClicked -= CheatPanel_ResetProgressClicked;
		_cheatsPanel.Add3PowerUpsButtonClicked -= CheatPanel_Add3PowerUpsClicked;
		_cheatsPanel.ResetAllPowerUpsButtonClicked -= CheatPanel_ResetAllPowerUpsClicked;
		_cheatsPanel.OpenCheatPanelButtonClicked -= CheatPanel_OpenCheatPanelClicked;
		_cheatsPanel.CloseCheatPanelButtonClicked -= CheatPanel_CloseCheatPanelClicked;
		_cheatsPanel.ToggleSystemInfoPanelButtonClicked -= CheatPanel_ToggleSystemInfoPanelClicked;
		_cheatsPanel.ChangeAllowedPowerUpRemoveOneClicked -= CheatPanel_PowerUpRemoveOne;
		_cheatsPanel.ChangeAllowedPowerUpRemoveLineClicked -= CheatPanel_PowerUpRemoveLine;
		_cheatsPanel.ChangeAllowedPowerUpSwapClicked -= CheatPanel_PowerUpSwap;
		_cheatsPanel.ChangeAllowedPowerUpRemoveRect3x3Clicked -= CheatPanel_PowerUpArea3;
		_cheatsPanel.ChangeAllowedPowerUpShuffleClicked -= CheatPanel_PowerUpShuffle;

		_cheatsPanel = null;
		
		// This unsubscription uses only the client service, so it does not depend on the panel
		// reference cleared above.
		_appInject.ClientService.UpdateTimerOfLifes -= UpdateTimerOfLife;
	}

	#endregion
	
	#region Handlers

	private void CheatsPanel_Showing()
	{
		// Shows the panel's container. The cheat controls themselves are shown or hidden
		// separately through SetVisibleCheats by the open and close buttons.
		_cheatsPanel.SetVisibleCheatPanel(true);
		var settings = _appInject.AppModel.Settings;
		var environment = settings.BuildEnvironment;
		var clientConfiguration = environment.ClientConfiguration;
		// Builds the line "Environment: <label>, Version: <full version>" from the build
		// environment in the app settings.
		_cheatsPanel.SetVersion(string.Format("Environment: {0}, Version: {1}", environment.Label, clientConfiguration.GetFullVersion()));
		// Unlike the resources panel, the raw DateTime is passed on and formatting is left to the
		// cheats panel.
		var timer = _appInject.ClientService.UpdateTimerProgress();
		_cheatsPanel.SetNextLifeRestoringTime(timer);

		// The panel's counts change only when these signals fire, so the lives, coins and social
		// points shown are those from the last change received after showing.
		_appInject.PlayerLifesChangedSignal.AddListener(Player_LifesChanged);
		_appInject.PlayerCoinsChangedSignal.AddListener(Player_CoinsChanged);
		_appInject.PlayerSocialPointsChangedSignal.AddListener(Player_SocialPointsChanged);
	}

	private void CheatsPanel_Hided()
	{
		_appInject.PlayerLifesChangedSignal.RemoveListener(Player_LifesChanged);
		_appInject.PlayerCoinsChangedSignal.RemoveListener(Player_CoinsChanged);
		_appInject.PlayerSocialPointsChangedSignal.RemoveListener(Player_SocialPointsChanged);
	}

	private void Player_LifesChanged(int lifesCount)
	{
		_cheatsPanel.SetLifesCount(lifesCount);

		// Each life change also refreshes the timer from the client service, as the resources
		// panel does.
		var timer = _appInject.ClientService.UpdateTimerProgress();
		_cheatsPanel.SetNextLifeRestoringTime(timer);
	}

	private void Player_CoinsChanged(int coinsCount)
	{
		_cheatsPanel.SetCoinsCount(coinsCount);
	}

	private void Player_SocialPointsChanged(int socialPointsCount)
	{
		_cheatsPanel.SetSocialPointsCount(socialPointsCount);
	}

	/// <summary>
	/// Bound from Activation, so this writes to _cheatsPanel whenever the timer fires while the
	/// mediator is active, whether the panel is shown or not.
	/// </summary>
	private void UpdateTimerOfLife(System.DateTime timer)
	{
		_cheatsPanel.SetNextLifeRestoringTime(timer);
	}

	private void CheatPanel_AddLifeClicked()
	{
		// Life cheats take no amount; CheatsCommands decides how many lives change.
		_appInject.CheatsCommands.AddLifes();
	}
	
	private void CheatPanel_RemoveLifeClicked()
	{
		_appInject.CheatsCommands.RemoveLifes();
	}

	private void CheatPanel_ResetAllLifesClicked()
	{
		_appInject.CheatsCommands.ResetAllLifes();
	}
	
	private void CheatPanel_Add10CoinsClicked()
	{
		// Coin cheats use fixed steps of 10 and 100 in each direction. The new total comes back
		// through the coins signal.
		_appInject.CheatsCommands.AddCoins(10);
	}

	private void CheatPanel_Remove10CoinsClicked()
	{
		_appInject.CheatsCommands.RemoveCoins(10);
	}

	private void CheatPanel_Add100CoinsClicked()
	{
		_appInject.CheatsCommands.AddCoins(100);
	}

	private void CheatPanel_Remove100CoinsClicked()
	{
		_appInject.CheatsCommands.RemoveCoins(100);
	}

	private void CheatPanel_ResetAllCoinsClicked()
	{
		_appInject.CheatsCommands.ResetAllCoins();
	}

	private void CheatPanel_Add10SPClicked()
	{
		// Social points move in steps of 10.
		_appInject.CheatsCommands.AddSocialPoint(10);
	}

	private void CheatPanel_Remove10SPClicked()
	{
		_appInject.CheatsCommands.RemoveSocialPoint(10);
	}

	private void CheatPanel_ResetAllSPClicked()
	{
		_appInject.CheatsCommands.ResetAllSocialPoint();
	}

	private void CheatPanel_UnlockNextLevelClicked()
	{
		// Level cheats get no feedback signal here, so the panel shows nothing new after them.
		_appInject.CheatsCommands.UnlockNextLevel();
	}
	
	private void CheatPanel_UnlockAllLevelsClicked()
	{
		_appInject.CheatsCommands.UnlockAllLevels();
	}

	private void CheatPanel_ResetAllLevelsClicked()
	{
		_appInject.CheatsCommands.ResetAllLevels();
	}

	private void CheatPanel_ResetCurrentLevelClicked()
	{
		_appInject.CheatsCommands.ResetCurrentLevel();
	}
	
	private void CheatPanel_ResetProgressClicked()
	{
		_appInject.CheatsCommands.ResetProgress();
	}
	
	private void CheatPanel_Add3PowerUpsClicked()
	{
		// Grants 3 power-ups per click; CheatsCommands decides which kinds.
		_appInject.CheatsCommands.AddPowerUps(3);
	}

	private void CheatPanel_ResetAllPowerUpsClicked()
	{
		_appInject.CheatsCommands.ResetAllPowerUps();
	}

	private void CheatPanel_OpenCheatPanelClicked()
	{
		// Toggles only the cheat controls, leaving the container set on show visible.
		_cheatsPanel.SetVisibleCheats(true);
	}

	private void CheatPanel_CloseCheatPanelClicked()
	{
		_cheatsPanel.SetVisibleCheats(false);
	}

	private void CheatPanel_ToggleSystemInfoPanelClicked()
	{
		var afpsCounter = AFPSCounter.Instance;
		// Flips the FPS counter between modes: any mode other than Background becomes Background,
		// and Background becomes Normal.
		afpsCounter.OperationMode = afpsCounter.OperationMode != OperationMode.Background
			? OperationMode.Background
			: OperationMode.Normal;
	}

	private void CheatPanel_PowerUpRemoveOne()
	{
		// Each power-up handler forwards one ChangeAllowed command for its power-up kind. The
		// Area3 handler maps to the 3x3 rectangle remover.
		_appInject.CheatsCommands.ChangeAllowedPowerUpRemoveOne();
	}

	private void CheatPanel_PowerUpRemoveLine()
	{
		_appInject.CheatsCommands.ChangeAllowedPowerUpRemoveLine();
	}

	private void CheatPanel_PowerUpSwap()
	{
		_appInject.CheatsCommands.ChangeAllowedPowerUpSwap();
	}

	private void CheatPanel_PowerUpArea3()
	{
		_appInject.CheatsCommands.ChangeAllowedPowerUpRemoveRect3x3();
	}

	private void CheatPanel_PowerUpShuffle()
	{
		_appInject.CheatsCommands.ChangeAllowedPowerUpShuffle();
	}

	#endregion
}
