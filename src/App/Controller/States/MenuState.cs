/*
 * Drives the start-up menu. On activation it prepares local data and sound, shows the menu window,
 * connects to the server and plays a 1.5 s progress animation. It then picks a first-time, guest
 * or Lanmeza path from the stored session type. Popup buttons and app-wide signals feed the login
 * handlers, which converge on LoginSuccess; that is where this state hands over to the next one,
 * choosing between level 1 and the lobby. When a connection check fails at a retryable step, that
 * step is parked in _failCallback and replayed once ConnectionStateChanged reports a connection.
 * Activation relies on the references Setup caches, and Clear undoes every subscription Setup
 * makes.
 */
using System.Collections;
using Modules.App.Data.Settings.Environment;
using Modules.App.Services.Analytics;
using Modules.App.Services.Audio.Const;
using Modules.App.Services.Network;
using Modules.App.View.UI.Popups;
using Modules.App.View.UI.Windows;
using Modules.App.Controller.States.Base;
using Modules.App.Services.State.Types;
using Modules.App.Services.UI;
using UnityEngine;
using Modules.App.Data.Purchases;
using System;
using Modules.App.Services.Lanmeza.Type;
using Modules.App.Data.Users;
using Modules.App.Controller;

namespace Modules.App.Controller.States
{
	#region using directives

	#endregion

	public class MenuState : StateBase
	{
		// Static members .........................................................................

		// Private members ........................................................................
		private const float MaxTimeForCheckState = 5f;

		/// <summary>
		/// Both references are cached from UIService in Setup and set to null in Clear, so they are
		/// valid only between those two calls.
		/// </summary>
		private MenuWindow _menuWindow;
		private LanmezaConnectPopup _lanmezaConnectPopup;

		/// <summary>
		/// Single retry slot holding the step to re-run after a failed connection check. A newer
		/// failure overwrites it, and App_ConnectionStateChanged runs it once on reconnect and then
		/// clears it. Failures in the popup and dialog handlers show the no-internet popup without
		/// filling this slot.
		/// </summary>
		private Action _failCallback;

		// Events .................................................................................

		// Public methods .........................................................................

		// Public properties ......................................................................

		public override StateType StateType {
			get {
				return StateType.Menu;
			}
		}

		// Protected methods ......................................................................

		protected override void Setup ()
		{
			// Every subscription made here is removed one-for-one in Clear; adding one without its
			// counterpart would leave this state's handlers attached after Clear.
			_menuWindow = _appInject.UIService.MenuWindow;
			_lanmezaConnectPopup = _appInject.UIService.LanmezaConnectPopup;
			_lanmezaConnectPopup.ConnectButtonClicked += LanmezaConnectPopup_Connect;
			_lanmezaConnectPopup.CloseButtonClicked += LanmezaConnectPopup_Close;

			// ConnectToLanmezaSignal is also dispatched from inside this class, so popup and
			// dialog choices reach App_ConnectToLanmeza through the signal rather than by a direct
			// call.
			_appInject.ConnectToLanmezaSignal.AddListener (App_ConnectToLanmeza);
			_appInject.ConnectAsGuestSignal.AddListener (App_ConnectAsGuest);
			_appInject.LanmezaConnectSuccessSignal.AddListener (App_LanmezaConnectSuccess);

			_appInject.BackButtonPressedSignal.AddListener(App_BackButtonPressed);
			_appInject.ConnectionStateChangedSignal.AddListener(App_ConnectionStateChanged);
		}

		protected override void Clear ()
		{
			_menuWindow = null;
			// The popup events are unsubscribed before the reference is dropped; nulling it first
			// would make these -= lines throw a NullReferenceException.
			_lanmezaConnectPopup.ConnectButtonClicked -= LanmezaConnectPopup_Connect;
			_lanmezaConnectPopup.CloseButtonClicked -= LanmezaConnectPopup_Close;
			_lanmezaConnectPopup = null;

			_appInject.ConnectToLanmezaSignal.RemoveListener (App_ConnectToLanmeza);
			_appInject.ConnectAsGuestSignal.RemoveListener (App_ConnectAsGuest);
			_appInject.LanmezaConnectSuccessSignal.RemoveListener (App_LanmezaConnectSuccess);

			_appInject.BackButtonPressedSignal.RemoveListener(App_BackButtonPressed);
			_appInject.ConnectionStateChangedSignal.RemoveListener(App_ConnectionStateChanged);
		}

		protected override void Activation (StateType fromState)
		{
			// Local data and the stored music and sfx mute settings are applied before PlayMusic,
			// so the mute state is already in place when the lobby music starts.
			_appInject.ClientService.InitializeLocalData();

			_appInject.SoundService.SetMusicMute(_appInject.SettingsCommands.GetMusicSettings());
			_appInject.SoundService.SetSfxMute(_appInject.SettingsCommands.GetSfxSettings());

			_appInject.SoundService.PlayMusic(AppSounds.LobbyMusic);

			_appInject.UIService.Show(_menuWindow);

			// On success InitializeServerData runs at once; on failure it is parked in
			// _failCallback and the no-internet popup is shown, so the whole chain resumes on
			// reconnect.
			_appInject.ConnectionService.CheckConnection(InitializeServerData, () =>{
					_failCallback = InitializeServerData;
					_appInject.UIService.ShowNoInternetConnectionPopup();
			});
		}

		// Event handlers .........................................................................

		private void InitializeServerData(){
            // All three outcomes (success, failure and offline mode) lead to StartLoading, so
            // loading continues whatever the server answers.
            _appInject.ServerCommands.Connection(ServerCommands_ConnectionSuccess, ServerCommands_ConnectionFail, ServerCommands_OfflineMode);
		}

		private void ServerCommands_ConnectionSuccess(){
			StartLoading();
		}

		private void ServerCommands_ConnectionFail(){
			StartLoading();
		}

		private void ServerCommands_OfflineMode(){
			StartLoading();
		}

		private void StartLoading(){
			_appInject.AnalyticsCommands.TrackEarlyAnalytics();
			StartCoroutine(FakeLoading());
		}

		/// <summary>
		/// Time-based progress animation that loads nothing itself. It logs the start and progress
		/// events, waits 0.1 s, fills the bar over 1.5 s, waits another 0.1 s and logs the finish,
		/// then checks the connection before choosing a login path.
		/// </summary>
		private IEnumerator FakeLoading()
		{
			_appInject.AnalyticsService.LogDDNALoadStartedEvent(LoadingStepType.LoadingStarted);
			_appInject.AnalyticsService.LogDDNALoadStartedEvent(LoadingStepType.LoadingProgress);

			yield return new WaitForSeconds(0.1f);

			float loadingTime = 1.5f;
			float time = 0f;
			while (time< loadingTime) {

				// Yielding before adding deltaTime means each step uses one frame's time. At 60
				// fps (deltaTime about 0.0167 s) the loop runs roughly 90 frames.
				yield return null;

				time += Time.deltaTime;
				// Progress is elapsed time divided by 1.5, and the last frame can push it past 1:
				// for example 1.51 / 1.5 ≈ 1.007. The call after the loop sets the bar to exactly
				// 1.
				float progress = time/ loadingTime;
				_menuWindow.SetProgressBarValue(progress);
			}

			_menuWindow.SetProgressBarValue(1.0f);

			yield return new WaitForSeconds(0.1f);
			_appInject.AnalyticsService.LogDDNALoadStartedEvent(LoadingStepType.LoadingFinished);

			// A failed check here parks CheckUserSession, so a reconnect skips the animation and
			// goes straight to the session decision.
			_appInject.ConnectionService.CheckConnection(CheckUserSession, ()=>{
				_failCallback = CheckUserSession;
				_appInject.UIService.ShowNoInternetConnectionPopup();
			});
		}

		/// <summary>
		/// Picks the login path from the stored session type: None shows the connection menu, Guest
		/// shows the login popup, Lanmeza tries the saved profile.
		/// </summary>
		private void CheckUserSession (){
			switch (_appInject.LanmezaCommands.GetTypeSession ()) {
			case TypeSession.None:
				ShowLanmezaConnectionMenu ();
				break;
			case TypeSession.Guest:
				TryLoginAsGuest ();
				break;
			case TypeSession.Lanmeza:
				TryLoginAsLanmeza ();
				break;
			}
		}

		/// <summary>
		/// The popup type argument is not used. Every connect click re-checks connectivity and goes
		/// through ConnectToLanmezaSignal, and a failed check is not stored for retry.
		/// </summary>
		private void LanmezaConnectPopup_Connect (LanmezaConnectPopupType type)
		{
			_appInject.ConnectionService.CheckConnection(()=>{
				_appInject.ConnectToLanmezaSignal.Dispatch();
			}, ()=>{
				_appInject.UIService.ShowNoInternetConnectionPopup();
			});
		}

		/// <summary>
		/// Completes a guest session only for a player who was already asked about the session
		/// type; otherwise a successful check does nothing. CommonLogin success, failure and
		/// offline all lead to LoginSuccess, so the guest leaves the menu once CommonLogin calls
		/// back. A failed check parks TryLoginAsGuest, which reopens the login popup on reconnect.
		/// </summary>
		private void LanmezaConnectPopup_Close()
		{
			_appInject.ConnectionService.CheckConnection(()=>{
				Player player = _appInject.PlayerCommands.GetPlayerFromDB();
				if (player.IsAskedTypeSession) {
					_appInject.LanmezaCommands.ConnectionAsGuestCompleted ();
					_appInject.ServerCommands.CommonLogin (LoginSuccess, LoginSuccess, LoginSuccess);
				}
			}, ()=>{
				_failCallback = TryLoginAsGuest;
				_appInject.UIService.ShowNoInternetConnectionPopup();
			});
				
		}

		/// <summary>
		/// Shows the connect popup in its LanmezaLogin form. Closing that form with its close
		/// button or the back key comes back to LanmezaConnectPopup_Close.
		/// </summary>
		private void TryLoginAsGuest(){
			_appInject.UIService.ShowLanmezaConnectPopup (LanmezaConnectPopupType.LanmezaLogin);
		}

		private void TryLoginAsLanmeza ()
		{
			// With no network the saved session is used as it is and LoginSuccess runs at once,
			// skipping the profile reload.
			if (!NetworkService.IsConnect ()) {
				LoginSuccess ();
				return;
			}

			_appInject.UIService.ShowLoadingPopup ();
			_appInject.LanmezaCommands.LoadLanmezaProfile (status => {

                // Only a successful profile load goes on to the server login; any other status
                // hides the loading popup and returns to the connection menu.
                if (status == ResultConnection.Success) {
                    _appInject.ServerCommands.CommonLogin(LoginSuccess, ServerCommand_LoginAsLanmezaFail, ServerCommand_LoginAsLanmezaFail);
				} else {
					_appInject.UIService.HideLoadingPopup ();
					ShowLanmezaConnectionMenu ();
				}
			});
		}

		private void App_ConnectToLanmeza ()
		{
			// Uses HasInternet here instead of ConnectionService.CheckConnection, and a negative
			// answer stores no retry step.
			if (_appInject.LanmezaCommands.HasInternet()) {
				_lanmezaConnectPopup.Hide();
				_appInject.UIService.ShowLoadingPopup ();
				// When the wait runs out, this is treated as a Wait result; Update advances the
				// timer and App_LanmezaConnectSuccess stops it.
				_appInject.ServerCommands.CallbackWaitOut = () => {
					App_LanmezaConnectSuccess(ResultConnection.Wait);
				};
				_appInject.LanmezaCommands.CheckAndConnectionToLanmeza();	
			} else {
				_appInject.UIService.ShowNoInternetConnectionPopup();
			}
		}

        /// <summary>
        /// Handles a rejected server login after Lanmeza by showing the failed-connection popup.
        /// For a player already asked about the session type, it then either falls back to local
        /// player 0 and the guest path, or, when a token exists, wipes all game data and returns to
        /// the connection menu. A player not yet asked keeps only the failed popup.
        /// </summary>
        private void ServerCommand_LoginAsLanmezaFail () {
			_appInject.UIService.HideLoadingPopup ();
			_appInject.UIService.ShowLanmezaConnectPopup (LanmezaConnectPopupType.LanmezaConnectionFailed);

			Player player = _appInject.PlayerCommands.GetPlayerFromDB ();
            if (player.IsAskedTypeSession) {
                if (string.IsNullOrEmpty(player.Token)) {
                    _appInject.PlayerCommands.LoadLocalPlayer(0);
                    LanmezaConnectPopup_Close();
                } else {
                    _appInject.PlayerCommands.ResetAllGameData();
					ShowLanmezaConnectionMenu ();
				}
			}
		}

		private void ShowLanmezaConnectionMenu ()
		{
			// Logs the connection-screen step before switching the window. The Wait and Nope
			// branches switch the window without this log.
			_appInject.AnalyticsService.LogDDNALoadStartedEvent(LoadingStepType.LanmezaConnectionScreen);
			_menuWindow.SetWindowType (MenuWindowType.ConnectionMenu);
		}

		private void App_ConnectAsGuest ()
		{
			// The first of the two guest confirmation dialogs opens only after a successful
			// connectivity check.
			_appInject.ConnectionService.CheckConnection(()=>{
				_appInject.UIService.ShowLanmezaGuestLogin1Dialog (MobileDialog_GuestLogin1Result);
			}, ()=>{
				_appInject.UIService.ShowNoInternetConnectionPopup();
			});
		}

        private void App_LanmezaConnectSuccess (ResultConnection status) {
			_appInject.ServerCommands.StopTimeWait ();

            // Success goes on to the server login, Error and Exception show the failed popup, and
            // Wait (also raised by the timeout) and Nope fall back on whether the player was
            // already asked about the session type.
            switch (status) {
                case ResultConnection.Success:
                    _appInject.ServerCommands.CommonLogin(LoginSuccess, ServerCommand_LoginAsLanmezaFail, ServerCommand_LoginAsLanmezaFail);
					break;
                case ResultConnection.Error:
                    case ResultConnection.Exception:
					_appInject.UIService.HideLoadingPopup ();
					_appInject.UIService.ShowLanmezaConnectPopup (LanmezaConnectPopupType.LanmezaConnectionFailed);
					break;
                case ResultConnection.Wait:
					_appInject.UIService.HideLoadingPopup ();
					Player player = _appInject.PlayerCommands.GetPlayerFromDB ();
					if (player.IsAskedTypeSession) {
						TryLoginAsGuest ();
					} else {
						_menuWindow.SetWindowType (MenuWindowType.ConnectionMenu);
					}
					break;
                // With Nope and a non-empty token, this branch only hides the loading popup and
                // leaves the current screen.
                case ResultConnection.Nope:
					_appInject.UIService.HideLoadingPopup ();
					Player player1 = _appInject.PlayerCommands.GetPlayerFromDB ();
					if (player1.IsAskedTypeSession) {
						if (string.IsNullOrEmpty (player1.Token)) {
							_appInject.PlayerCommands.LoadLocalPlayer (0);
							LanmezaConnectPopup_Close ();
						} 
					} else {
						_menuWindow.SetWindowType (MenuWindowType.ConnectionMenu);
					}
					break;
			}
		}

		/// <summary>
		/// Two confirmation dialogs come before a guest login; a NO at either step goes back to
		/// connecting with Lanmeza.
		/// </summary>
		private void MobileDialog_GuestLogin1Result (MNDialogResult result)
		{
			switch (result) {
			case MNDialogResult.YES:
				_appInject.UIService.ShowLanmezaGuestLogin2Dialog (MobileDialog_GuestLogin2Result);
				break;
			case MNDialogResult.NO:
				_appInject.ConnectionService.CheckConnection(()=>{
					_appInject.ConnectToLanmezaSignal.Dispatch();
				}, ()=>{
					_appInject.UIService.ShowNoInternetConnectionPopup();
				});
				break;
			case MNDialogResult.CLOSED:
				// CLOSED hides the dialog and leaves the user on the current screen with no
				// further step.
				_appInject.UIService.HideDialog ();
				break;
			}
		}

		private void MobileDialog_GuestLogin2Result (MNDialogResult result)
		{
			switch (result) {
			case MNDialogResult.YES:
				// The second YES commits the guest session; all three CommonLogin outcomes lead to
				// LoginSuccess.
				_appInject.LanmezaCommands.ConnectionAsGuestCompleted ();
                _appInject.ServerCommands.CommonLogin(LoginSuccess, LoginSuccess, LoginSuccess);
				break;
			case MNDialogResult.NO:
				_appInject.ConnectionService.CheckConnection(()=>{
					_appInject.ConnectToLanmezaSignal.Dispatch();
				}, ()=>{
					_appInject.UIService.ShowNoInternetConnectionPopup();
				});
				break;
			case MNDialogResult.CLOSED:
				_appInject.UIService.HideDialog ();
				break;
			}
		}

		private void LoginSuccess ()
		{
			// Hides any loading popup, starts the player status checks, then leaves the menu
			// through ChangeState.
			_appInject.UIService.HideLoadingPopup ();
			_appInject.LanmezaCommands.StartCheckingPlayerStatus ();
			ChangeState ();
		}

		private void ChangeState ()
		{
			// The tutorial is flagged as needed on every login. The cheats panel appears only when
			// CheatsCommands reports that cheats are available.
			_appInject.TutorialModel.IsNeedTutorial = true;
			if (_appInject.CheatsCommands.IsCheatsAvailable()) {
				_appInject.UIService.ShowCheatsPanel();
			}

			Player player = _appInject.PlayerModel.CurrentPlayer;

			StateType stateType;
			// A player whose LastUnlockedLevel is still 1 (the User constructor default) goes
			// straight into level 1. Anyone further on goes to the lobby; for example,
			// LastUnlockedLevel 4 gives LoadingLobby.
			if (player.LastUnlockedLevel == 1) {
				_appInject.InGameModel.LevelNumber = 1;
				stateType = StateType.LoadingInGame;
			} else {
				stateType = StateType.LoadingLobby;
			}

			_appInject.StateManager.Activate(stateType);
		}
			
		/// <summary>
		/// Advances the wait timer set in App_ConnectToLanmeza on every frame.
		/// </summary>
		public void Update ()
		{
			_appInject.ServerCommands.UpdateTimeWait (Time.deltaTime);
		}

		private void App_ConnectionStateChanged(bool isConnected)
		{
			// Runs the parked step only when the state changes to connected, then empties the slot
			// so a later reconnect does not repeat it. Disconnect events are ignored.
			if (isConnected && _failCallback != null) {
				_failCallback();
				_failCallback = null;
			}
		}

		private void App_BackButtonPressed()
		{
			var UI = _appInject.UIService;
			// The loading and no-internet popups ignore the back key and stay open. Any other
			// popup is closed, and with no popup open the quit popup is shown.
			if (UI.HasOpenedPopups()) {
				var poupup = UI.GetCurrentPopup();
				if (poupup == UI.LoadingPopup) {
					return;
				}

				if (poupup == UI.NoInternetConnectionPopup) {
					return;
				}

				UI.HideCurrentPopup ();
				// Closing the LanmezaLogin form with the back key is handled like its close
				// button. The popup type is read after the popup has been hidden.
				if (poupup == UI.LanmezaConnectPopup && 
					UI.LanmezaConnectPopup.LanmezaConnectPopupType == LanmezaConnectPopupType.LanmezaLogin) {
					LanmezaConnectPopup_Close ();
				}
			} else {
				UI.Show (UI.QuitGamePopup);
			}
		}
	}
}
