/*
 * Wraps a UIManager that owns the game's windows, popups, panels and strips, and attaches a
 * mediator to each of those views. Initialize stores and initializes the manager, adds one
 * mediator component to each view's GameObject, initializes each mediator, then runs the base
 * setup. The view properties and Show/Hide helpers all read views through the stored manager, so
 * they work only between Initialize and Release. Most Show helpers set up the view (type, setup
 * value or amount) before handing it to Show, and return the same view so the caller can keep
 * working with it. Release drops the mediators first, then the manager, then runs the base
 * teardown, while the native dialog helpers build localized dialogs that report back only through
 * a callback.
 */
using Common.Managers.UI;

using UnityEngine;

using Modules.App.Services.Base;
using Modules.App.Services.Const;
using Modules.App.View.Mediators.Panels;
using Modules.App.View.Mediators.Popups;
using Modules.App.View.Mediators.Strips;
using Modules.App.View.Mediators.Windows;
using Modules.App.View.UI.Base;
using Modules.App.View.UI.Panels;
using Modules.App.View.UI.Panels.Cheats;
using Modules.App.View.UI.Popups;
using Modules.App.View.UI.Strips;
using Modules.App.View.UI.Windows;

namespace Modules.App.Services.UI
{
    /// <summary>
    /// Derives from ServiceBase but overloads Initialize with a UIManager parameter rather than
    /// overriding it; that overload still calls base.Initialize(), while Release is a true
    /// override.
    /// </summary>
    public class UIService : ServiceBase
    {
        //--------------------------------------
        // Private Properties
        //--------------------------------------

        protected UIManager _uiManager;

        /// <summary>
        /// Each field holds one mediator component, added to its view's GameObject in AddMediators
        /// and kept so ReleaseMediators can release it and then drop the reference. Adding a view
        /// means touching four places: a field here, an add-and-initialize step in AddMediators, a
        /// guarded Release and a null assignment in ReleaseMediators.
        /// </summary>
        protected MenuWindowMediator               MenuWindowMediator;
        protected LobbyWindowMediator              LobbyWindowMediator;
        protected InGameWindowMediator             InGameWindowMediator;
        protected LoadingWindowMediator            LoadingWindowMediator;
        protected LevelTargetPopupMediator         LevelTargetPopupMediator;
        protected OutOfMovesPopupMediator          OutOfMovesPopupMediator;
        protected GetLivesPopupMediator            GetLivesPopupMediator;
        protected ShopPopupMediator                ShopPopupMediator;
        protected LanmezaConnectPopupMediator        LanmezaConnectPopupMediator;
        protected QuitLevelPopupMediator           QuitLevelPopupMediator;
        protected QuitGamePopupMediator            QuitGamePopupMediator;
        protected RateUsPopupMediator              RateUsPopupMediator;
        protected NoInternetConnectionPopupMediator NoInternetConnectionPopupMediator;
        protected RewardPopupMediator               RewardPopupMediator;
        protected InboxMessagesPopupMediator        InboxMessagesPopupMediator;
        protected SocialActivityPopupMediator       SocialActivityPopupMediator;
        protected InviteConfirmPopupMediator        InviteConfirmPopupMediator;
        protected BeatedFriendsPopupMediator        BeatedFriendsPopupMediator;
        protected NewRecordPopupMediator            NewRecordPopupMediator;
        protected DailyBonusPopupMediator           DailyBonusPopupMediator;
        protected PowerupPurchasePopupMediator      PowerupPurchasePopupMediator;
        protected PurchaseSuccessPopupMediator      PurchaseSuccessPopupMediator;
        protected PurchaseFailedPopupMediator       PurchaseFailedPopupMediator;
        protected TutorialPopupMediator             TutorialPopupMediator;
        protected VideoAdvertisementNoOffersPopupMediator VideoAdvertisementNoOffersPopupMediator;
        protected VideoAdvertisementSuccessPopupMediator  VideoAdvertisementSuccessPopupMediator;
        protected LoadingPopupMediator              LoadingPopupMediator;
        protected ContentLockerPopupMediator        ContentLockerPopupMediator;
        protected AskFriendsPopupMediator           AskFriendsPopupMediator;
        /// <summary>
        /// Both settings fields use the same SettingsPanelMediator type but hold separate
        /// instances, one on the lobby window's settings panel and one on the in-game window's, so
        /// each panel gets its own mediator.
        /// </summary>
        protected  SettingsPanelMediator LobbySettingsPanelMediator;
        protected  SettingsPanelMediator InGameSettingsPanelMediator;
        protected  ResourcesPanelMediator ResourcesPanelMediator;
        protected  CheatsPanelMediator CheatsPanelMediator;
        /// <summary>
        /// The two strip mediators are created among the popup mediators in AddMediators but
        /// released later in ReleaseMediators; creation order and release order are not the same.
        /// </summary>
        protected  InGameMessageStripMediator InGameMessageStripMediator;
        protected  GoalReinforcementStripMediator GoalReinforcementStripMediator;
	
        //--------------------------------------
        // Getters / Setters
        //--------------------------------------

        public MenuWindow MenuWindow
        {
            // Pass-through getter: it reads the manager on each call and caches nothing, so it
            // returns whatever the manager holds at that moment; once Release has nulled
            // _uiManager it throws.
            get { return _uiManager.MenuWindow; }
        }

        public LoadingWindow LoadingWindow
        {
            get { return _uiManager.LoadingWindow; }
        }

        public LobbyWindow LobbyWindow
        {
            get { return _uiManager.LobbyWindow; }
        }

        public InGameWindow InGameWindow
        {
            get { return _uiManager.InGameWindow; }
        }

        /// <summary>
        /// Popups are exposed the same way as windows; several also have a Show helper below that
        /// sets them up before showing.
        /// </summary>
        public LevelTargetPopup LevelTargetPopup
        {
            get { return _uiManager.LevelTargetPopup; }
        }

        public OutOfMovesPopup OutOfMovesPopup
        {
            get { return _uiManager.OutOfMovesPopup; }
        }

        public GetLivesPopup GetLivesPopup
        {
            get { return _uiManager.GetLivesPopup; }
        }

        public ShopPopup ShopPopup
        {
            get { return _uiManager.ShopPopup; }
        }

        public LanmezaConnectPopup LanmezaConnectPopup
        {
            get { return _uiManager.LanmezaConnectPopup; }
        }

        public QuitLevelPopup QuitLevelPopup
        {
            get { return _uiManager.QuitLevelPopup; }
        }

        public QuitGamePopup QuitGamePopup
        {
            get { return _uiManager.QuitGamePopup; }
        }

        public RateUsPopup RateUsPopup
        {
            get { return _uiManager.RateUsPopup; }
        }

        public NoInternetConnectionPopup NoInternetConnectionPopup
        {
            get { return _uiManager.NoInternetConnectionPopup; }
        }
        
        public RewardPopup RewardPopup
        {
            get { return _uiManager.RewardPopup; }
        }

        public InboxMessagesPopup InboxMessagesPopup
        {
            get { return _uiManager.InboxMessagesPopup; }
        }

        public SocialActivityPopup SocialActivityPopup
        {
            get { return _uiManager.SocialActivityPopup; }
        }

        public InviteConfirmPopup InviteConfirmPopup
        {
            get { return _uiManager.InviteConfirmPopup; }
        }

        public BeatedFriendsPopup BeatedFriendsPopup
        {
            get { return _uiManager.BeatedFriendsPopup; }
        }

        public NewRecordPopup NewRecordPopup
        {
            get { return _uiManager.NewRecordPopup; }
        }

        public DailyBonusPopup DailyBonusPopup
        {
            get { return _uiManager.DailyBonusPopup; }
        }

        public PowerupPurchasePopup PowerupPurchasePopup
        {
            get { return _uiManager.PowerupPurchasePopup; }
        }

        public PurchaseSuccessPopup PurchaseSuccessPopup
        {
            get { return _uiManager.PurchaseSuccessPopup; }
        }

        public PurchaseFailedPopup PurchaseFailedPopup
        {
            get { return _uiManager.PurchaseFailedPopup; }
        }

        public TutorialPopup TutorialPopup
        {
            get { return _uiManager.TutorialPopup; }
        }

        public VideoAdvertisementNoOffersPopup VideoAdvertisementNoOffersPopup
        {
            get { return _uiManager.VideoAdvertisementNoOffersPopup; }
        }

        public VideoAdvertisementSuccessPopup VideoAdvertisementSuccessPopup
        {
            get { return _uiManager.VideoAdvertisementSuccessPopup; }
        }

        public LoadingPopup LoadingPopup
        {
            get { return _uiManager.LoadingPopup; }
        }

        public ContentLockerPopup ContentLockerPopup
        {
            get { return _uiManager.ContentLockerPopup; }
        }

        public AskFriendsPopup AskFriendsPopup
        {
            get { return _uiManager.AskFriendsPopup; }
        }

        /// <summary>
        /// Panels and strips follow the same pattern; the two settings panels have no getter here
        /// and are reached through LobbyWindow.SettingsPanel and InGameWindow.SettingsPanel, as
        /// AddMediators does.
        /// </summary>
        public ResourcesPanel ResourcesPanel
        {
            get { return _uiManager.ResourcesPanel; }
        }

        /// <summary>
        /// The same panel instance is used by ShowCheatsPanel and ToggleCheatsPanelVisibility.
        /// </summary>
        public CheatsPanel CheatsPanel
        {
            get { return _uiManager.CheatsPanel; }
        }

        public InGameMessageStrip InGameMessageStrip
        {
            get { return _uiManager.InGameMessageStrip; }
        }

        public GoalReinforcementStrip GoalReinforcementStrip
        {
            get { return _uiManager.GoalReinforcementStrip; }
        }

        //--------------------------------------
        // Public Methods
        //--------------------------------------

        public  void Initialize(UIManager uiManager)
        {
            // Stored first because AddMediators reads every view through _uiManager; assigning it
            // later would make the first AddMediator call throw.
            _uiManager = uiManager;
            // The manager's own setup runs before AddMediators asks it for any view.
            _uiManager.Initialize();

            // Every mediator is attached and initialized before the base setup below; if any
            // AddMediator or mediator Initialize throws, base.Initialize never runs.
            AddMediators();

            // Base setup comes last, after the UI is fully wired with mediators.
            base.Initialize();
        }

        public override void Release()
        {
            // Mediators are released while _uiManager is still set and before the manager itself
            // is released; the order is mediators, manager, base.
            ReleaseMediators();

            _uiManager.Release();
            // After this, the view properties and view helpers throw until Initialize is called
            // with a manager again.
            _uiManager = null;

            // A second Release call would throw at _uiManager.Release() above, because the field
            // is null by then.
            base.Release();
        }

        /// <summary>
        /// Show and Hide forward to the manager; the typed Show helpers below, HideLoadingPopup and
        /// ToggleCheatsPanelVisibility all go through these two methods.
        /// </summary>
        public void Show(UIViewBase view)
        {
            _uiManager.Show(view);
        }

        public void Hide(UIViewBase view)
        {
            _uiManager.Hide(view);
        }

        /// <summary>
        /// Forwards to the manager's PushToPopupStack; unlike Show it accepts only popup views.
        /// </summary>
        public void PushToPopupsStack(UIPopupView popup)
        {
            _uiManager.PushToPopupStack(popup);
        }

        //--------------------------------------
        // Private Methods
        //--------------------------------------

        private void AddMediators()
        {
            // Each view follows the same pattern: attach its mediator to the view's GameObject,
            // store it in the field, then call Initialize at once, so mediators are initialized
            // one by one in this fixed order.
            MenuWindowMediator             = AddMediator<MenuWindowMediator>(_uiManager.MenuWindow);

            MenuWindowMediator.Initialize();

            LobbyWindowMediator    = AddMediator<LobbyWindowMediator>(_uiManager.LobbyWindow);
            LobbyWindowMediator.Initialize();

            // The lobby settings panel is reached through the lobby window, so the manager must
            // expose a LobbyWindow with its SettingsPanel at this point.
            LobbySettingsPanelMediator = AddMediator<SettingsPanelMediator>(_uiManager.LobbyWindow.SettingsPanel);
            LobbySettingsPanelMediator.Initialize();


            InGameWindowMediator = AddMediator<InGameWindowMediator>(_uiManager.InGameWindow );
            InGameWindowMediator.Initialize();

            // This is a second instance of the settings mediator type, attached to the in-game
            // window's own settings panel.
            InGameSettingsPanelMediator = AddMediator<SettingsPanelMediator>(_uiManager.InGameWindow.SettingsPanel);
            InGameSettingsPanelMediator.Initialize();

            LoadingWindowMediator = AddMediator<LoadingWindowMediator>(_uiManager.LoadingWindow );
            LoadingWindowMediator.Initialize();

            ResourcesPanelMediator = AddMediator<ResourcesPanelMediator>(_uiManager.ResourcesPanel);
            ResourcesPanelMediator.Initialize();


            // The cheats panel gets its mediator like any other view; showing and hiding it is
            // done by ShowCheatsPanel and ToggleCheatsPanelVisibility.
            CheatsPanelMediator = AddMediator<CheatsPanelMediator>(_uiManager.CheatsPanel);
            CheatsPanelMediator.Initialize();

            LevelTargetPopupMediator = AddMediator<LevelTargetPopupMediator>(_uiManager.LevelTargetPopup);
	        LevelTargetPopupMediator.Initialize();

            OutOfMovesPopupMediator = AddMediator<OutOfMovesPopupMediator>(_uiManager.OutOfMovesPopup);
	        OutOfMovesPopupMediator.Initialize();

            GetLivesPopupMediator = AddMediator<GetLivesPopupMediator>(_uiManager.GetLivesPopup);
	        GetLivesPopupMediator.Initialize();

            // The strip mediators are set up here, between popup mediators; their Release calls
            // sit elsewhere in ReleaseMediators.
            InGameMessageStripMediator = AddMediator<InGameMessageStripMediator>(_uiManager.InGameMessageStrip );
            InGameMessageStripMediator.Initialize();

            GoalReinforcementStripMediator = AddMediator<GoalReinforcementStripMediator>(_uiManager.GoalReinforcementStrip);
	        GoalReinforcementStripMediator.Initialize();

            // From here to the end, the remaining popup mediators are attached in sequence, each
            // right after the previous one is initialized.
            ShopPopupMediator = AddMediator<ShopPopupMediator>(_uiManager.ShopPopup);
	        ShopPopupMediator.Initialize();

            LanmezaConnectPopupMediator = AddMediator<LanmezaConnectPopupMediator>(_uiManager.LanmezaConnectPopup);
	        LanmezaConnectPopupMediator.Initialize();

            QuitLevelPopupMediator = AddMediator<QuitLevelPopupMediator>(_uiManager.QuitLevelPopup);
		    QuitLevelPopupMediator.Initialize();

            QuitGamePopupMediator = AddMediator<QuitGamePopupMediator>(_uiManager.QuitGamePopup);
		    QuitGamePopupMediator.Initialize();

            RateUsPopupMediator = AddMediator<RateUsPopupMediator>(_uiManager.RateUsPopup);
		    RateUsPopupMediator.Initialize();

            NoInternetConnectionPopupMediator = AddMediator<NoInternetConnectionPopupMediator>(_uiManager.NoInternetConnectionPopup);
            NoInternetConnectionPopupMediator.Initialize();

            RewardPopupMediator = AddMediator<RewardPopupMediator>(_uiManager.RewardPopup);
            RewardPopupMediator.Initialize();

            InboxMessagesPopupMediator = AddMediator<InboxMessagesPopupMediator>(_uiManager.InboxMessagesPopup);
            InboxMessagesPopupMediator.Initialize();

            SocialActivityPopupMediator = AddMediator<SocialActivityPopupMediator>(_uiManager.SocialActivityPopup);
            SocialActivityPopupMediator.Initialize();

            InviteConfirmPopupMediator = AddMediator<InviteConfirmPopupMediator>(_uiManager.InviteConfirmPopup);
            InviteConfirmPopupMediator.Initialize();

            BeatedFriendsPopupMediator = AddMediator<BeatedFriendsPopupMediator>(_uiManager.BeatedFriendsPopup);
            BeatedFriendsPopupMediator.Initialize();

            NewRecordPopupMediator = AddMediator<NewRecordPopupMediator>(_uiManager.NewRecordPopup);
            NewRecordPopupMediator.Initialize();

            DailyBonusPopupMediator = AddMediator<DailyBonusPopupMediator>(_uiManager.DailyBonusPopup);
            DailyBonusPopupMediator.Initialize();

            PowerupPurchasePopupMediator = AddMediator<PowerupPurchasePopupMediator>(_uiManager.PowerupPurchasePopup);
		    PowerupPurchasePopupMediator.Initialize();

            PurchaseSuccessPopupMediator = AddMediator<PurchaseSuccessPopupMediator>(_uiManager.PurchaseSuccessPopup);
            PurchaseSuccessPopupMediator.Initialize();

            PurchaseFailedPopupMediator = AddMediator<PurchaseFailedPopupMediator>(_uiManager.PurchaseFailedPopup);
            PurchaseFailedPopupMediator.Initialize();

            TutorialPopupMediator = AddMediator<TutorialPopupMediator>(_uiManager.TutorialPopup);
		    TutorialPopupMediator.Initialize();

            VideoAdvertisementNoOffersPopupMediator = AddMediator<VideoAdvertisementNoOffersPopupMediator>(_uiManager.VideoAdvertisementNoOffersPopup);
            VideoAdvertisementNoOffersPopupMediator.Initialize();

            VideoAdvertisementSuccessPopupMediator = AddMediator<VideoAdvertisementSuccessPopupMediator>(_uiManager.VideoAdvertisementSuccessPopup);
            VideoAdvertisementSuccessPopupMediator.Initialize();

            LoadingPopupMediator = AddMediator<LoadingPopupMediator>(_uiManager.LoadingPopup);
            LoadingPopupMediator.Initialize();

            ContentLockerPopupMediator = AddMediator<ContentLockerPopupMediator>(_uiManager.ContentLockerPopup);
            ContentLockerPopupMediator.Initialize();

            AskFriendsPopupMediator = AddMediator<AskFriendsPopupMediator>(_uiManager.AskFriendsPopup);
            AskFriendsPopupMediator.Initialize();
        }

        private void ReleaseMediators()
        {
            // Each Release is guarded because a field may be null, for example when Release runs
            // without a prior Initialize, or when AddMediators stopped partway on an exception.
            // Without the guard, the first null field would throw and skip every Release after it.
            if (MenuWindowMediator != null)
            {
                MenuWindowMediator.Release();
            }

            if (LobbyWindowMediator != null)
            {
                LobbyWindowMediator.Release();
            }

            if (LobbySettingsPanelMediator != null)
            {
                LobbySettingsPanelMediator.Release(); 
            }

            if (InGameWindowMediator != null)
            {
                InGameWindowMediator.Release();
            }
            // The in-game settings mediator is released separately from the lobby one, since they
            // are two instances.
            if (InGameSettingsPanelMediator != null)
            {
                InGameSettingsPanelMediator.Release();
            }


            if (LoadingWindowMediator != null)
            {
                LoadingWindowMediator.Release();
            }

            if (ResourcesPanelMediator != null)
            {
                ResourcesPanelMediator.Release(); 
            }

            if (CheatsPanelMediator != null)
            {
                CheatsPanelMediator.Release();
            }

            if (LevelTargetPopupMediator != null)
            {
                LevelTargetPopupMediator.Release();
            }

            if (OutOfMovesPopupMediator != null)
            {
	            OutOfMovesPopupMediator.Release(); 
            }

            if (GetLivesPopupMediator != null)
            {
	            GetLivesPopupMediator.Release(); 
            }

            if (ShopPopupMediator != null)
            {
	            ShopPopupMediator.Release(); 
            }

            if (LanmezaConnectPopupMediator != null)
            {
	            LanmezaConnectPopupMediator.Release(); 
            }

            if (QuitLevelPopupMediator != null)
            {
		        QuitLevelPopupMediator.Release(); 
            }

            if (QuitGamePopupMediator != null)
            {
		        QuitGamePopupMediator.Release(); 
            }

            if (RateUsPopupMediator != null)
            {
		        RateUsPopupMediator.Release(); 
            }

            if (NoInternetConnectionPopupMediator != null)
            {
                NoInternetConnectionPopupMediator.Release();
            }
             
            // The strip mediators are released here, after the no-internet popup, not in the order
            // they were created.
            if (InGameMessageStripMediator != null)
            {
                InGameMessageStripMediator.Release(); 
            }

            if (GoalReinforcementStripMediator != null)
            {
                GoalReinforcementStripMediator.Release(); 
            }

            if (RewardPopupMediator != null)
            {
                RewardPopupMediator.Release();
            }

            if (InboxMessagesPopupMediator != null)
            {
                InboxMessagesPopupMediator.Release();
            }

            if (SocialActivityPopupMediator != null)
            {
                SocialActivityPopupMediator.Release();
            }

            if (InviteConfirmPopupMediator != null)
            {
                InviteConfirmPopupMediator.Release();
            }

            if (BeatedFriendsPopupMediator != null)
            {
                BeatedFriendsPopupMediator.Release();
            }

            if (NewRecordPopupMediator != null)
            {
                NewRecordPopupMediator.Release();
            }

            if (DailyBonusPopupMediator != null)
            {
                DailyBonusPopupMediator.Release();
            }

            if (PowerupPurchasePopupMediator != null)
            {
		        PowerupPurchasePopupMediator.Release(); 
            }

            if (PurchaseSuccessPopupMediator != null)
            {
                PurchaseSuccessPopupMediator.Release();
            }

            if (PurchaseFailedPopupMediator != null)
            {
                PurchaseFailedPopupMediator.Release();
            }

            if (TutorialPopupMediator != null)
            {
		        TutorialPopupMediator.Release(); 
            }

            if (VideoAdvertisementNoOffersPopupMediator != null)
            {
                VideoAdvertisementNoOffersPopupMediator.Release();
            }

            if (VideoAdvertisementSuccessPopupMediator != null)
            {
                VideoAdvertisementSuccessPopupMediator.Release();
            }

            if (LoadingPopupMediator != null)
            {
                LoadingPopupMediator.Release();
            }

            if (ContentLockerPopupMediator != null)
            {
                ContentLockerPopupMediator.Release();
            }

            if (AskFriendsPopupMediator != null)
            {
                AskFriendsPopupMediator.Release();
            }

            // Once every mediator has been released, all thirty-five references are dropped. A
            // repeated ReleaseMediators call then passes every guard without calling Release a
            // second time.
            MenuWindowMediator             = null;
            LobbyWindowMediator    = null;
            LobbySettingsPanelMediator = null;
            InGameWindowMediator   = null;
            InGameSettingsPanelMediator = null;
            LoadingWindowMediator  = null;
            ResourcesPanelMediator = null;
            CheatsPanelMediator    = null;
            LevelTargetPopupMediator      = null;
            OutOfMovesPopupMediator       = null;
            GetLivesPopupMediator         = null;
            ShopPopupMediator             = null;
            LanmezaConnectPopupMediator     = null;
            QuitLevelPopupMediator        = null;
            QuitGamePopupMediator         = null;
            RateUsPopupMediator           = null;
            NoInternetConnectionPopupMediator = null;
            RewardPopupMediator         = null;
            InboxMessagesPopupMediator  = null;
            SocialActivityPopupMediator = null;
            InviteConfirmPopupMediator  = null;
            BeatedFriendsPopupMediator  = null;
            NewRecordPopupMediator      = null;
            DailyBonusPopupMediator     = null;
            PowerupPurchasePopupMediator= null;
            PurchaseSuccessPopupMediator= null;
            PurchaseFailedPopupMediator = null;
            TutorialPopupMediator       = null;
            VideoAdvertisementNoOffersPopupMediator = null;
            VideoAdvertisementSuccessPopupMediator  = null;
            LoadingPopupMediator        = null;
            ContentLockerPopupMediator  = null;
            AskFriendsPopupMediator     = null;
            InGameMessageStripMediator  = null;
            GoalReinforcementStripMediator = null;
        }

        /// <summary>
        /// SetType runs before Show, so the popup is set up when the manager shows it. For example,
        /// ShowLevelTargetPopup(t) calls popup.SetType(t), then Show(popup), then returns that same
        /// popup.
        /// </summary>
        public LevelTargetPopup ShowLevelTargetPopup(LevelTargetPopupType levelTargetPopupType)
        {
            LevelTargetPopup popup = _uiManager.LevelTargetPopup;
            popup.SetType(levelTargetPopupType);
            this.Show(popup);
            return popup;
        }


        /// <summary>
        /// There is no setup step; the manager's out-of-moves popup is shown as it stands and
        /// returned.
        /// </summary>
        public OutOfMovesPopup ShowOutOfMovesPopup()
        {
            OutOfMovesPopup popup = _uiManager.OutOfMovesPopup;
            this.Show(popup);
            return popup;
        }


        public GetLivesPopup ShowGetLivesPopup()
        {
            GetLivesPopup popup = _uiManager.GetLivesPopup;
            this.Show(popup);
            return popup;
        }


        public ShopPopup ShowShopPopup()
        {
            ShopPopup popup = _uiManager.ShopPopup;
            this.Show(popup);
            return popup;
        }


        /// <summary>
        /// Same set-up-then-show order as the level target popup, using the connect popup's own
        /// type enum.
        /// </summary>
        public LanmezaConnectPopup ShowLanmezaConnectPopup(LanmezaConnectPopupType lanmezaConnectPopupType)
        {
            LanmezaConnectPopup popup = _uiManager.LanmezaConnectPopup;
            
            popup.SetType(lanmezaConnectPopupType);
            this.Show(popup);

            return popup;
        }

        /// <summary>
        /// Uses Setup instead of SetType, but keeps the same order: set up first, then show, then
        /// return.
        /// </summary>
        public QuitLevelPopup ShowQuitLevelPopup(QuitLevelPopupType quitLevelPopupType)
        {
            QuitLevelPopup popup = _uiManager.QuitLevelPopup;
            popup.Setup(quitLevelPopupType);
            Show(popup);

            return popup;
        }

        /// <summary>
        /// Shown without setup, through the unqualified Show call, which is the same method as
        /// this.Show.
        /// </summary>
        public RateUsPopup ShowRateUsPopup()
        {
            RateUsPopup popup = _uiManager.RateUsPopup;
            Show(popup);

            return popup;
        }

        /// <summary>
        /// Shown as is; no argument reaches the popup.
        /// </summary>
        public NoInternetConnectionPopup ShowNoInternetConnectionPopup()
        {
            NoInternetConnectionPopup popup = _uiManager.NoInternetConnectionPopup;
            Show(popup);

            return popup;
        }

        /// <summary>
        /// Inbox and social activity popups are shown without setup and returned for the caller to
        /// fill or wire.
        /// </summary>
        public InboxMessagesPopup ShowInboxMessagesPopup()
        {
            InboxMessagesPopup popup = _uiManager.InboxMessagesPopup;
            Show(popup);
            return popup;
        }

        public SocialActivityPopup ShowSocialActivityPopup()
        {
            SocialActivityPopup popup = _uiManager.SocialActivityPopup;
            Show(popup);
            return popup;
        }

        /// <summary>
        /// The purchase-related popups (powerup, success, failed) are each shown as is and
        /// returned.
        /// </summary>
        public PowerupPurchasePopup ShowPowerupPurchasePopup()
        {
            PowerupPurchasePopup popup = _uiManager.PowerupPurchasePopup;
            Show(popup);
            return popup;
        }


        public PurchaseSuccessPopup ShowPurchaseSuccessPopup()
        {
            PurchaseSuccessPopup popup = _uiManager.PurchaseSuccessPopup;
            Show(popup);
            return popup;
        }

        public PurchaseFailedPopup ShowPurchaseFailedPopup()
        {
            PurchaseFailedPopup popup = _uiManager.PurchaseFailedPopup;
            Show(popup);
            return popup;
        }


        /// <summary>
        /// The reward type is applied before Show, so the popup is set up for that reward kind by
        /// the time it appears.
        /// </summary>
        public RewardPopup ShowRewardPopup(RewardPopupTypes type)
        {
            RewardPopup popup = _uiManager.RewardPopup;
            popup.SetType(type);
            Show(popup);

            return popup;
        }


        public VideoAdvertisementNoOffersPopup ShowVideoAdvertisementNoOffersPopup()
        {
            VideoAdvertisementNoOffersPopup popup = _uiManager.VideoAdvertisementNoOffersPopup;
            Show(popup);

            return popup;
        }

        /// <summary>
        /// The amount goes to the popup before Show; ShowVideoAdvertisementSuccessPopup(3) calls
        /// SetLifesAmount(3) and then shows it. There is no range check here, so zero or negative
        /// values are passed through unchanged.
        /// </summary>
        public VideoAdvertisementSuccessPopup ShowVideoAdvertisementSuccessPopup(int lifesAmount)
        {
            VideoAdvertisementSuccessPopup popup = _uiManager.VideoAdvertisementSuccessPopup;
            popup.SetLifesAmount(lifesAmount);
            Show(popup);

            return popup;
        }

        /// <summary>
        /// Paired with HideLoadingPopup; both act on the same manager view through Show and Hide,
        /// not through the popup-stack calls.
        /// </summary>
        public LoadingPopup ShowLoadingPopup()
        {
            LoadingPopup popup = _uiManager.LoadingPopup;
            Show(popup);

            return popup;
        }

        /// <summary>
        /// Hides the loading popup directly by reference, whatever else is open at the time.
        /// </summary>
        public void HideLoadingPopup()
        {
            LoadingPopup popup = _uiManager.LoadingPopup;
            Hide(popup);
        }


        /// <summary>
        /// The strip's type is set before it is shown, the same way as the typed popups; the strip
        /// is returned so the caller can keep a handle on it.
        /// </summary>
        public InGameMessageStrip ShowMessageStrip(InGameMessageStripType messageStripType)
        {
            InGameMessageStrip strip = _uiManager.InGameMessageStrip;
            strip.SetType(messageStripType);
            this.Show(strip);
            return strip;
        }


        /// <summary>
        /// Shows the cheats panel regardless of its state; ToggleCheatsPanelVisibility checks
        /// IsVisible first.
        /// </summary>
        public CheatsPanel ShowCheatsPanel()
        {
            CheatsPanel cheatspanel = _uiManager.CheatsPanel;
            Show(cheatspanel);
            return cheatspanel;
        }


        /// <summary>
        /// The popup queries below forward straight to the manager; this service keeps no popup
        /// state of its own.
        /// </summary>
        public bool HasOpenedPopups()
        {
            return _uiManager.HasOpenedPopups();
        }

        /// <summary>
        /// HideCurrentPopup and HideCurrentPopups are separate manager calls; this service adds
        /// nothing to either.
        /// </summary>
        public void HideCurrentPopup()
        {
            _uiManager.HideCurrentPopup();
        }

        public UIPopupView GetCurrentPopup()
        {
            return  _uiManager.GetCurrentPopup();
        }

        public void HideCurrentPopups()
        {
            _uiManager.HideCurrentPopups();
        }

        /// <summary>
        /// Chooses the action from the current state. With the panel hidden, IsVisible returns
        /// false and the call shows it; with it visible, the call hides it. The same panel is
        /// returned from both branches.
        /// </summary>
        public CheatsPanel ToggleCheatsPanelVisibility()
        {
            CheatsPanel cheatspanel = _uiManager.CheatsPanel;

            if (cheatspanel.IsVisible())
            {
                Hide(cheatspanel);
            }
            else
            {
                Show(cheatspanel);
            }
            return cheatspanel;
        }

        // --- MobileNativeDialog

        public void ShowLanmezaGuestLogin1Dialog(System.Action<MNDialogResult> completeCallback)
        {
            // All four texts are looked up through the LocalizationService on _appInject, which
            // comes from the base class. They are read on each call, so the dialog uses whatever
            // the service returns at that moment.
            string title        = _appInject.LocalizationService.Get(AppTexts.LanmezaGuestLogin1_Title);
            string message      = _appInject.LocalizationService.Get(AppTexts.LanmezaGuestLogin1_Desc);
            string buttonYes    = _appInject.LocalizationService.Get(AppTexts.LanmezaGuestLogin1_ButtonGuest);
            string buttonNo     = _appInject.LocalizationService.Get(AppTexts.LanmezaGuestLogin1_ButtonLogin);

            // The dialog object is not stored. The caller gets the result only through
            // completeCallback, which is attached right after construction, and HideDialog is the
            // only way this service closes it.
            MobileNativeDialog dialog = new MobileNativeDialog(title, message, buttonYes, buttonNo );
            dialog.OnComplete = completeCallback;
        }

        /// <summary>
        /// Same shape as the first guest-login dialog, with its own title, description and button
        /// keys.
        /// </summary>
        public void ShowLanmezaGuestLogin2Dialog(System.Action<MNDialogResult> completeCallback)
        {
            string title        = _appInject.LocalizationService.Get(AppTexts.LanmezaGuestLogin2_Title);
            string message      = _appInject.LocalizationService.Get(AppTexts.LanmezaGuestLogin2_Desc);
            string buttonYes    = _appInject.LocalizationService.Get(AppTexts.LanmezaGuestLogin2_ButtonGuest);
            string buttonNo     = _appInject.LocalizationService.Get(AppTexts.LanmezaGuestLogin2_ButtonLogin);

            MobileNativeDialog dialog = new MobileNativeDialog(title, message, buttonYes, buttonNo );
            dialog.OnComplete = completeCallback;
        }

        /// <summary>
        /// The two button labels come from the no-Lanmeza popup's own keys and are passed in the
        /// same order as the guest-login dialogs pass yes and no.
        /// </summary>
        public void ShowNoLanmezaDialog(System.Action<MNDialogResult> completeCallback)
        {
            string title       = _appInject.LocalizationService.Get(AppTexts.NoLanmezaPopup_Title);
            string message     = _appInject.LocalizationService.Get(AppTexts.NoLanmezaPopup_Desc);
            string button1     = _appInject.LocalizationService.Get(AppTexts.NoLanmezaPopup_Button1);
            string button2      = _appInject.LocalizationService.Get(AppTexts.NoLanmezaPopup_Button2);

            MobileNativeDialog dialog = new MobileNativeDialog(title, message, button1, button2 );
            dialog.OnComplete = completeCallback;
        }

        /// <summary>
        /// Uses the single-button MobileNativeMessage, and OnComplete is set to null, so nothing is
        /// notified when the message closes.
        /// </summary>
        public void ShowMessageErrorDialog()
        {
            string title        = _appInject.LocalizationService.Get(AppTexts.FriendMessageError_Title);
            string message      = _appInject.LocalizationService.Get(AppTexts.FriendMessageError_Desc);
            string buttonClose  = _appInject.LocalizationService.Get(AppTexts.LanmezaGuestLogin2_ButtonGuest);

            var dialog = new MobileNativeMessage(title, message, buttonClose);
            dialog.OnComplete = null;
        }

        /// <summary>
        /// Same one-button message as the message error dialog, built from the invite-error title
        /// and description keys.
        /// </summary>
        public void ShowInviteErrorDialog()
        {
            string title        = _appInject.LocalizationService.Get(AppTexts.FriendInviteError_Title);
            string message      = _appInject.LocalizationService.Get(AppTexts.FriendInviteError_Desc);
            string buttonClose  = _appInject.LocalizationService.Get(AppTexts.LanmezaGuestLogin2_ButtonGuest);

            var  dialog = new MobileNativeMessage(title, message, buttonClose);
            dialog.OnComplete = null;
        }

        /// <summary>
        /// Dismisses the dialog through MNP.DismissDialog without passing any dialog, because the
        /// Show dialog methods keep no reference to the ones they create.
        /// </summary>
        public void HideDialog()
        {
            MNP.DismissDialog();
        }
        
        // --- Mediators

        private static T AddMediator<T>(UIViewBase view) where T : Component
        {
            // AddComponent puts the mediator on the view's own GameObject, so the mediator is
            // destroyed along with that object. The Component constraint is what allows
            // AddComponent<T> to be called.
            T mediator = view.gameObject.AddComponent<T>();
            return mediator;
        }

    }
}
