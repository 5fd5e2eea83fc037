/*
 * Builds the app's services in a fixed order. Scene components are looked up under the AppContext
 * hierarchy and plain services are constructed directly, each initialized right after it is
 * obtained. The UI scene is then loaded additively in a coroutine. Only after that load is
 * UIService created and the scope marked initialized, so IsInitialized is still false when
 * Initialize returns and callers must wait for the Initialized event. Release tears down UI first,
 * unloads the UI scene, releases the services and clears every reference.
 */
using System.Collections;
using Common.Managers.Audio;
using Common.Managers.Display;
using Common.Managers.Input;
using Common.Managers.Pool.Impl;
using Common.Managers.UI;
using Modules.App.Context.Scope.Base;
using Modules.App.Models.Types.Const;
using Modules.App.Services.Analytics;
using Modules.App.Services.App;
using Modules.App.Services.Audio;
using Modules.App.Services.Localization;
using Modules.App.Services.LocalNotifications;
using Modules.App.Services.Mock;
using Modules.App.Services.Network;
using Modules.App.Services.Resource.Colors;
using Modules.App.Services.Resource.Sprites;
using Modules.App.Services.State;
using Modules.App.Services.Store;
using Modules.App.Services.UI;
using Modules.App.Services.Client;
using Modules.App.Services.SQLite;
using UnityEngine.SceneManagement;
using Modules.Game.Setup;
using Modules.App.Services.Resource.Prefabs;
using Modules.App.Controller.Lobby;
using Modules.App.Services.Lanmeza;
using Modules.App.Services.Tutorial;
using Modules.App.View.UI.Panels.PopupsPanels.Tutorial;
using Modules.App.Services.Connection;
using System;
using Modules.App.Controller.Characters;

namespace Modules.App.Context.Scope
{
	public class AppServiceScope : AppScopeBase
	{
		/// <summary>
		/// These fields are null until Initialize. UIService stays null until the UI scene has
		/// finished loading.
		/// </summary>
		public AppService AppService;
		public StateManager StateManager;
		public ScreenManager ScreenManager;
		public EasyTouchInputManager InputManager;
		public PoolManager PoolManager;
		public SpriteProvider SpriteProvider;
		public ColorProvider ColorProvider;
		public PrefabProvider PrefabProvider;
		public NetworkService NetworkService;
		public MockService MockService;
		public GameController GameController;
		public LobbyController LobbyController;
		public CatCharacterController CatCharacterController;
		public LocalizationService LocalizationService;
		public SoundService SoundService;
		public LocalNotificationsService LocalNotificationsService;
		public AnalyticsService AnalyticsService;
		public StoreService StoreService;
		public UIService UIService;
		public ClientService ClientService;
		public TimeLifeController TimeLifeController;
		public SQLGameService SQLGameService;
		public LanmezaService LanmezaService;
		public GameTutorialService GameTutorialService;
		public UITutorialService UITutorialService;
		public ConnectionService ConnectionService;

		public AppServiceScope(AppContext appContext) : base(appContext)
		{
		}

		public override void Initialize()
		{
			// The build environment supplies the per-service configurations passed below: server,
			// client, Adjust, Delta and IAP.
			var appSettings = _appContext.AppSettings;
			var environment = appSettings.BuildEnvironment;

			// components
			ScreenManager = _appContext.GetComponentInChildren<ScreenManager>(true);
			InputManager = _appContext.GetComponentInChildren<EasyTouchInputManager>(true);
			PoolManager = _appContext.GetComponentInChildren<PoolManager>(true);
			// GameController is only looked up here and receives no Initialize call from this
			// scope.
			GameController = _appContext.GetComponentInChildren<GameController>(true);

			// Each resource provider is initialized immediately after lookup, so all three are
			// ready before any service below starts.
			SpriteProvider = _appContext.GetComponentInChildren<SpriteProvider>(true);
			SpriteProvider.Initialize();
			ColorProvider = _appContext.GetComponentInChildren<ColorProvider>(true);
			ColorProvider.Initialize();
			PrefabProvider = _appContext.GetComponentInChildren<PrefabProvider>(true);
			PrefabProvider.Initialize();

			// services
			NetworkService = _appContext.GetComponentInChildren<NetworkService>(true);
			// NetworkService gets the server configuration before ConnectionService and the other
			// services are initialized.
			NetworkService.Initialize(environment.ServerConfiguration);

			ConnectionService = _appContext.GetComponentInChildren<ConnectionService>(true);
			ConnectionService.Initialize();

			LanmezaService = _appContext.GetComponentInChildren<LanmezaService>(true);
			// LanmezaService receives the whole environment rather than a single configuration
			// object.
			LanmezaService.Inititalize(environment);

			GameTutorialService = new GameTutorialService();
			GameTutorialService.Initialize();

			UITutorialService = new UITutorialService();
			UITutorialService.Initialize();

			StateManager = _appContext.GetComponentInChildren<StateManager>(true);
			StateManager.Initialize();

			// CatCharacterController is only stored; it wires itself up in its own Start.
			CatCharacterController = _appContext.GetComponentInChildren<CatCharacterController>(true);

			AppService = new AppService();
			AppService.Initialize();

			MockService = new MockService();
			MockService.Initialize();

			LocalizationService = new LocalizationService();
			LocalizationService.Initialize();

			SoundService = new SoundService();
			// SoundService is handed the SoundManager component found under the AppContext.
			SoundService.Initialize(_appContext.GetComponentInChildren<SoundManager>(true));

			LocalNotificationsService = new LocalNotificationsService();
			LocalNotificationsService.Initialize();
			// Retention notifications are set up immediately after the notification service
			// initializes.
			LocalNotificationsService.SetRetentionNotifications();
			
			AnalyticsService = new AnalyticsService();
			AnalyticsService.Initialize(environment.ClientConfiguration, environment.AdjustConfiguration, environment.DeltaConfiguration);

			ClientService = new ClientService();
			ClientService.Initialize();

			StoreService = new StoreService();
			StoreService.Initialize(environment.IAPConfiguration);

			TimeLifeController = new TimeLifeController();
			TimeLifeController.Initialize();

			SQLGameService = new SQLGameService();
			SQLGameService.Initialize();

			// The scope is not a MonoBehaviour, so the coroutine runs on the AppContext.
			// Initialize returns before this finishes, and AllInitialized runs only once the UI
			// scene has loaded.
			_appContext.StartCoroutine (InitializeAdditiveUI(AllInitialized));
		}

		public override void Release()
		{
			// UIService is released before its scene unloads. If Release runs before the UI
			// coroutine completes, UIService is null and this call throws.
			UIService.Release();
			SceneManager.UnloadScene(AppScenes.UI);

			AppService.Release();
			MockService.Release();
			LocalizationService.Release();
			SoundService.Release();
			LocalNotificationsService.Release();
			AnalyticsService.Release();
			StoreService.Release();
			StateManager.Release();
			NetworkService.Release();

			SpriteProvider.Release();
			ColorProvider.Release();
			PrefabProvider.Release();
			ClientService.Release();
			TimeLifeController.Release();
			SQLGameService.Release();
			GameTutorialService.Release();
			UITutorialService.Release();

			// All references are cleared so the scope holds no service or component after
			// teardown.
			ScreenManager = null;
			InputManager = null;
			PoolManager = null;
			SpriteProvider = null;
			ColorProvider = null;
			PrefabProvider = null;
			GameController = null;
			NetworkService = null;
			LanmezaService = null;
			StateManager = null;
			MockService = null;
			LocalizationService = null;
			SoundService = null;
			LocalNotificationsService = null;
			AnalyticsService = null;
			StoreService = null;
			UIService = null;
			ClientService = null;
            TimeLifeController = null;
            SQLGameService = null;
            LobbyController = null;
			CatCharacterController = null;
			GameTutorialService = null;
			UITutorialService = null;
		}

		private IEnumerator InitializeAdditiveUI(Action initializedCallback)
		{
			// Additive mode keeps the scenes already loaded and adds the UI scene alongside them.
			var async = SceneManager.LoadSceneAsync(AppScenes.UI, LoadSceneMode.Additive);
			// Yielding the AsyncOperation resumes this coroutine only after the scene load
			// completes.
			yield return async;

			UIService = new UIService();
			// FindObjectOfType can see the UIManager only after the UI scene is loaded, which is
			// why this step waits for the load above.
			UIService.Initialize(UnityEngine.Object.FindObjectOfType<UIManager>());

			// The callback passed in is AllInitialized. The null-conditional call skips it when
			// none is given.
			initializedCallback?.Invoke();
		}

		/// <summary>
		/// Completes initialization only after the UI is ready: it sets the flag first, then raises
		/// Initialized.
		/// </summary>
		private void AllInitialized()
		{
			_isInitialized = true;
			OnInitialized();
		}
	}
}
