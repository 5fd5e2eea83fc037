/*
 * A read-through facade over the four scopes owned by an AppContext. It stores only the context.
 * On every access it fetches the current scope from the context and returns that scope's member,
 * so it holds no copies and reflects whatever the scopes hold at that moment. Models, services,
 * signals and commands are grouped by scope, and two service properties also write through to the
 * service scope. Before the context assigns its scopes, and after Release clears them, every
 * getter except AppContext throws NullReferenceException, because the scope itself is null.
 */
using Common.Managers.Display;
using Common.Managers.Input;
using Common.Managers.Pool.Impl;
using Common.Tools.Signal.Impl;
using Modules.App.Context.Scope;
using Modules.App.Controller.Commands;
using Modules.App.Data.Powerups;
using Modules.App.Data.Purchases;
using Modules.App.Data.Rewards;
using Modules.App.Data.Users;
using Modules.App.Models;
using Modules.App.Services.Analytics;
using Modules.App.Services.App;
using Modules.App.Services.Audio;
using Modules.App.Services.Client;
using Modules.App.Services.Connection;
using Modules.App.Services.Localization;
using Modules.App.Services.LocalNotifications;
using Modules.App.Services.Mock;
using Modules.App.Services.Network;
using Modules.App.Services.Resource.Colors;
using Modules.App.Services.Resource.Prefabs;
using Modules.App.Services.Resource.Sprites;
using Modules.App.Services.SQLite;
using Modules.App.Services.State;
using Modules.App.Services.Store;
using Modules.App.Services.Tutorial;
using Modules.App.Services.UI;
using Modules.App.Services.Lanmeza;
using Modules.App.Services.Lanmeza.Type;
using Modules.App.View.UI.Panels.PopupsPanels.Tutorial;
using Modules.Game.Setup;
using Modules.App.Controller.Lobby;
using Modules.App.Controller.Characters;
using UnityEngine;

namespace Modules.App.Context.Inject
{
    /// <summary>
    /// Created by AppContext.Initialize before the scopes exist; AppContext drops its reference on
    /// Release, but code holding this instance keeps pointing at the same context.
    /// </summary>
    public class AppContextInject
    {
        private AppContext _appContext;

        public AppContextInject(AppContext appContext)
        {
            _appContext = appContext;
        }

        /// <summary>
        /// These private getters re-read the context each time rather than caching, so a scope that
        /// the context replaces or clears is seen immediately.
        /// </summary>
        private AppModelScope _appModelScope { get { return _appContext.AppModelScope; } }
        private AppServiceScope _appServiceScope { get { return _appContext.AppServiceScope; } }
        private AppSignalScope _appSignalScope { get { return _appContext.AppSignalScope; } }
        private AppCommandsScope _appCommandsScope { get { return _appContext.AppCommandsScope; } }

        /// <summary>
        /// This is the only member that does not go through a scope, so it still returns the
        /// context after the scopes are released.
        /// </summary>
        public AppContext AppContext { get { return _appContext; } }

        // Models
        public AppModel AppModel { get { return _appModelScope.AppModel; } }
        /// <summary>
        /// The model scope is second in AppContext's chain, after signals, and is the only scope
        /// given the AppSettings; what these return before then depends on that scope.
        /// </summary>
        public StoreModel StoreModel { get { return _appModelScope.StoreModel; } }
        public RewardModel RewardModel { get { return _appModelScope.RewardModel; } }
        public PlayerModel PlayerModel { get { return _appModelScope.PlayerModel; } }
        /// <summary>
        /// The property is named FriendModel here while the scope member is FriendsModel, so search
        /// for both spellings.
        /// </summary>
        public FriendsModel FriendModel { get { return _appModelScope.FriendsModel; } }
        public PowerUpModel PowerUpModel { get { return _appModelScope.PowerUpModel; } }
        public AssetModel AssetModel { get { return _appModelScope.AssetModel; } }
        public LevelModel LevelModel { get { return _appModelScope.LevelModel; } }
        public JourneyModel JourneyModel { get { return _appModelScope.JourneyModel; } }
        public TutorialModel TutorialModel { get { return _appModelScope.TutorialModel; } }
        public RateUsModel RateUsModel { get { return _appModelScope.RateUsModel; } }
        public SocialModel SocialModel { get { return _appModelScope.SocialModel; } }
        public InGameModel InGameModel { get { return _appModelScope.InGameModel; } }
        public EnvironmentModel EnvironmentModel { get { return _appModelScope.EnvironmentModel; } }
        public TipsModel TipsModel { get { return _appModelScope.TipsModel; } }
        public StaticModel StaticModel { get { return _appModelScope.StaticModel; } }
        public GiftsModel GiftsModel { get { return _appModelScope.GiftsModel; } }
        public ConnectionModel ConnectionModel { get { return _appModelScope.ConnectionModel; } }

        // Services
        public AppService AppService { get { return _appServiceScope.AppService; } }
        /// <summary>
        /// The service scope is initialized third, after models; AppContext.StartContext reads
        /// StateManager from it to activate the menu state.
        /// </summary>
        public UIService UIService { get { return _appServiceScope.UIService; } }
        public ScreenManager ScreenManager { get { return _appServiceScope.ScreenManager; } }
        public StateManager StateManager { get { return _appServiceScope.StateManager; } }
        public PoolManager PoolManager { get { return _appServiceScope.PoolManager; } }
        /// <summary>
        /// Typed as EasyTouchInputManager but exposed under the shorter name InputManager.
        /// </summary>
        public EasyTouchInputManager InputManager { get { return _appServiceScope.InputManager; } }
        public SpriteProvider SpriteProvider { get { return _appServiceScope.SpriteProvider; } }
        public ColorProvider ColorProvider { get { return _appServiceScope.ColorProvider; } }
        public PrefabProvider PrefabProvider { get { return _appServiceScope.PrefabProvider; } }
        public MockService MockService { get { return _appServiceScope.MockService; } }
        public NetworkService NetworkService { get { return _appServiceScope.NetworkService; } }
        public LanmezaService LanmezaService { get { return _appServiceScope.LanmezaService; } }
        public GameController GameController { get { return _appServiceScope.GameController; } }
        /// <summary>
        /// One of two properties with a setter: assigning here stores the controller in the service
        /// scope itself, so every reader on any path sees the new value. Setting it while the scope
        /// is null throws.
        /// </summary>
        public LobbyController LobbyController { get { return _appServiceScope.LobbyController; } set { _appServiceScope.LobbyController = value; } }
        /// <summary>
        /// Same write-through to the service scope as LobbyController.
        /// </summary>
        public CatCharacterController CatCharacterController { get { return _appServiceScope.CatCharacterController; } set { _appServiceScope.CatCharacterController = value; } }
        public LocalizationService LocalizationService { get { return _appServiceScope.LocalizationService; } }
        public SoundService SoundService { get { return _appServiceScope.SoundService; } }
        public AnalyticsService AnalyticsService { get { return _appServiceScope.AnalyticsService; } }
        public LocalNotificationsService LocalNotificationsService { get { return _appServiceScope.LocalNotificationsService; } }
        public StoreService StoreService { get { return _appServiceScope.StoreService; } }
        public ClientService ClientService { get { return _appServiceScope.ClientService; } }
        public TimeLifeController TimeLifeController { get { return _appServiceScope.TimeLifeController; } }
        public SQLGameService SQLGameService { get { return _appServiceScope.SQLGameService; } }
        public GameTutorialService GameTutorialService { get { return _appServiceScope.GameTutorialService; } }
        public UITutorialService UITutorialService { get { return _appServiceScope.UITutorialService; } }
        public ConnectionService ConnectionService { get { return _appServiceScope.ConnectionService; } }

        // Signals
        // Store
        public Signal<Purchase> PurchaseSuccessSignal { get { return _appSignalScope.PurchaseSuccessSignal; } }
        /// <summary>
        /// The signal scope is first in AppContext's chain, so whatever it sets up in Initialize
        /// exists before models, services and commands start. Dispatch arguments follow the type
        /// parameter order: here the Purchase first, then the PurchaseFailTypes value.
        /// </summary>
        public Signal<Purchase, PurchaseFailTypes> PurchaseFailedSignal { get { return _appSignalScope.PurchaseFailedSignal; } }
        // Rewards
        public Signal<Reward> RewardSuccessSignal { get { return _appSignalScope.RewardSuccessSignal; } }
        public Signal<Reward> RewardFailedSignal { get { return _appSignalScope.RewardFailedSignal; } }
        // Player
        public Signal<int> PlayerLifesChangedSignal { get { return _appSignalScope.PlayerLifesChangedSignal; } }
        public Signal<int> PlayerCoinsChangedSignal { get { return _appSignalScope.PlayerCoinsChangedSignal; } }
        public Signal<int> PlayerSocialPointsChangedSignal { get { return _appSignalScope.PlayerSocialPointsChangedSignal; } }
        /// <summary>
        /// A two-argument signal: a PowerUpType and then an int, in that order.
        /// </summary>
        public Signal<PowerUpType, int> PlayerPowerupsChangedSignal { get { return _appSignalScope.PlayerPowerupsChangedSignal; } }
        public Signal<PowerUpType, bool> PlayerPowerupsAllowedSignal { get { return _appSignalScope.PlayerPowerupsAllowedSignal; } }
        public Signal PlayerUpdateLevelsSignal { get { return _appSignalScope.PlayerUpdateLevelsSignal; } }
        public Signal<bool> PlayerSfxSettingsChangedSignal { get { return _appSignalScope.PlayerSfxSettingsChangedSignal; } }
        public Signal<bool> PlayerMusicSettingsChangedSignal { get { return _appSignalScope.PlayerMusicSettingsChangedSignal; } }
        public Signal<float> PlayerCameraSettingsChangedSignal { get { return _appSignalScope.PlayerCameraSettingsChangedSignal; } }

        // Lanmeza
        public Signal ConnectToLanmezaSignal { get { return _appSignalScope.ConnectToLanmezaSignal; } }
        public Signal ConnectAsGuestSignal { get { return _appSignalScope.ConnectAsGuestSignal; } }
        public Signal<ResultConnection> LanmezaConnectSuccessSignal { get { return _appSignalScope.LanmezaConnectSuccessSignal; } }
        public Signal LanmezaDownloadDataCompletedSignal { get { return _appSignalScope.LanmezaDownloadDataCompletedSignal; } }

        // Friends
        public Signal<Friend> FriendAvatarUpdateSignal { get { return _appSignalScope.FriendAvatarUpdateSignal; } }

        // Tutorial
        public Signal UITutorialStartedSignal { get { return _appSignalScope.UITutorialStartedSignal; } }
        public Signal UITutorialEndedSignal { get { return _appSignalScope.UITutorialEndedSignal; } }
        /// <summary>
        /// Four arguments in this order: a float, an ArrowPositioningType, a RectTransform and
        /// another float; listeners must match that order.
        /// </summary>
        public Signal<float, ArrowPositioningType, RectTransform, float> UITutorialPositioningArrowSignal { get { return _appSignalScope.UITutorialPositioningArrowSignal; } }
        public Signal UITutorialHideArrowSignal { get { return _appSignalScope.UITutorialHideArrowSignal; } }

        // Dialogs
        public Signal UIPurchaseMoves { get { return _appSignalScope.UIPurchaseMoves; } }

        // RateUs
        public Signal<bool, Reward> PlayerRewardCheckedSignal { get { return _appSignalScope.PlayerRewardCheckedSignal; } }
        public Signal<bool> RateUsCheckedSignal { get { return _appSignalScope.RateUsCheckedSignal; } }

        // Debug
        public Signal<bool> ApplicationPauseSignal { get { return _appSignalScope.ApplicationPauseSignal; } }

        // TimeCounters
        public Signal<long> CurrentTTimeFromServerSignal { get { return _appSignalScope.CurrentTTimeFromServerSignal; } }

        // Views
        public Signal CharacterPowerUpAnimationStartedSignal { get { return _appSignalScope.CharacterPowerUpAnimationStartedSignal; } }

        // Window
        public Signal BackButtonPressedSignal { get { return _appSignalScope.BackButtonPressedSignal; } }
        /// <summary>
        /// BackButtonPressedSignal just above is dispatched by AppContext.Update when Escape is
        /// pressed, and ApplicationPauseSignal by AppContext.OnApplicationPause with Unity's pause
        /// flag; both callers skip dispatch when the facade or signal is null.
        /// </summary>
        public Signal ExternalPurchasesListLoaded { get { return _appSignalScope.ExternalPurchasesListLoaded; } }

        // connection
        public Signal CheckConnectionSignal { get { return _appSignalScope.CheckConnectionSignal; } }
        public Signal<bool> ConnectionCheckedSignal { get { return _appSignalScope.ConnectionCheckedSignal; } }
        public Signal<bool> ConnectionStateChangedSignal { get { return _appSignalScope.ConnectionStateChangedSignal; } }

        // Commands
        public CheatsCommands CheatsCommands { get { return _appCommandsScope.CheatsCommands; } }
        /// <summary>
        /// Command getters return null until the commands scope's Initialize runs, which AppContext
        /// calls last in its chain, and again after that scope's Release clears them. Example: read
        /// during AppContext's AppModelScope_Initialized, CoinsCommands is still null.
        /// </summary>
        public CoinsCommands CoinsCommands { get { return _appCommandsScope.CoinsCommands; } }
        public PowerupsCommands PowerupsCommands { get { return _appCommandsScope.PowerupsCommands; } }
        public RewardsCommands RewardsCommands { get { return _appCommandsScope.RewardsCommands; } }
        public SettingsCommands SettingsCommands { get { return _appCommandsScope.SettingsCommands; } }
        public SocialCommands SocialCommands { get { return _appCommandsScope.SocialCommands; } }
        public LanmezaCommands LanmezaCommands { get { return _appCommandsScope.LanmezaCommands; } }
        public ServerCommands ServerCommands { get { return _appCommandsScope.ServerCommands; } }
        public LevelsCommands LevelsCommands { get { return _appCommandsScope.LevelsCommands; } }
        public PurchasesCommands PurchasesCommands { get { return _appCommandsScope.PurchasesCommands; } }
        public TutorialCommands TutorialCommands { get { return _appCommandsScope.TutorialCommands; } }
        public PlayerCommands PlayerCommands { get { return _appCommandsScope.PlayerCommands; } }
        public AnalyticsCommands AnalyticsCommands { get { return _appCommandsScope.AnalyticsCommands; } }
    }
}
