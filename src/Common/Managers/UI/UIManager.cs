using System.Collections.Generic;
using Modules.App.View.UI.Base;
using Modules.App.View.UI.Panels;
using Modules.App.View.UI.Panels.Cheats;
using Modules.App.View.UI.Popups;
using Modules.App.View.UI.Strips;
using Modules.App.View.UI.Windows;
using UnityEngine;

namespace Common.Managers.UI
{
    /// <summary>
    /// Holds the windows, panels, strips and popups of the UI scene, shows and hides them, and
    /// keeps the stack of open popups: the last one shown is the current one.
    /// </summary>
    public class UIManager : MonoBehaviour
    {
        // Windows
        [SerializeField] private MenuWindow _menuWindow;
        [SerializeField] private LoadingWindow _loadingWindow;
        [SerializeField] private LobbyWindow _lobbyWindow;
        [SerializeField] private InGameWindow _inGameWindow;

        // Panels
        [SerializeField] private ResourcesPanel _resourcesPanel;
        [SerializeField] private CheatsPanel _cheatsPanel;

        // Strips
        [SerializeField] private InGameMessageStrip _inGameMessageStrip;
        [SerializeField] private GoalReinforcementStrip _goalReinforcementStrip;

        // Popups
        [SerializeField] private LevelTargetPopup _levelTargetPopup;
        [SerializeField] private OutOfMovesPopup _outOfMovesPopup;
        [SerializeField] private GetLivesPopup _getLivesPopup;
        [SerializeField] private ShopPopup _shopPopup;
        [SerializeField] private LanmezaConnectPopup _lanmezaConnectPopup;
        [SerializeField] private QuitLevelPopup _quitLevelPopup;
        [SerializeField] private QuitGamePopup _quitGamePopup;
        [SerializeField] private RateUsPopup _rateUsPopup;
        [SerializeField] private NoInternetConnectionPopup _noInternetConnectionPopup;
        [SerializeField] private RewardPopup _rewardPopup;
        [SerializeField] private InboxMessagesPopup _inboxMessagesPopup;
        [SerializeField] private SocialActivityPopup _socialActivityPopup;
        [SerializeField] private InviteConfirmPopup _inviteConfirmPopup;
        [SerializeField] private BeatedFriendsPopup _beatedFriendsPopup;
        [SerializeField] private NewRecordPopup _newRecordPopup;
        [SerializeField] private DailyBonusPopup _dailyBonusPopup;
        [SerializeField] private PowerupPurchasePopup _powerupPurchasePopup;
        [SerializeField] private PurchaseSuccessPopup _purchaseSuccessPopup;
        [SerializeField] private PurchaseFailedPopup _purchaseFailedPopup;
        [SerializeField] private TutorialPopup _tutorialPopup;
        [SerializeField] private VideoAdvertisementNoOffersPopup _videoAdvertisementNoOffersPopup;
        [SerializeField] private VideoAdvertisementSuccessPopup _videoAdvertisementSuccessPopup;
        [SerializeField] private LoadingPopup _loadingPopup;
        [SerializeField] private ContentLockerPopup _contentLockerPopup;
        [SerializeField] private AskFriendsPopup _askFriendsPopup;
        private readonly List<UIPopupView> _popupStack = new List<UIPopupView>();

        public MenuWindow MenuWindow { get { return _menuWindow; } }
        public LoadingWindow LoadingWindow { get { return _loadingWindow; } }
        public LobbyWindow LobbyWindow { get { return _lobbyWindow; } }
        public InGameWindow InGameWindow { get { return _inGameWindow; } }
        public ResourcesPanel ResourcesPanel { get { return _resourcesPanel; } }
        public CheatsPanel CheatsPanel { get { return _cheatsPanel; } }
        public InGameMessageStrip InGameMessageStrip { get { return _inGameMessageStrip; } }
        public GoalReinforcementStrip GoalReinforcementStrip { get { return _goalReinforcementStrip; } }
        public LevelTargetPopup LevelTargetPopup { get { return _levelTargetPopup; } }
        public OutOfMovesPopup OutOfMovesPopup { get { return _outOfMovesPopup; } }
        public GetLivesPopup GetLivesPopup { get { return _getLivesPopup; } }
        public ShopPopup ShopPopup { get { return _shopPopup; } }
        public LanmezaConnectPopup LanmezaConnectPopup { get { return _lanmezaConnectPopup; } }
        public QuitLevelPopup QuitLevelPopup { get { return _quitLevelPopup; } }
        public QuitGamePopup QuitGamePopup { get { return _quitGamePopup; } }
        public RateUsPopup RateUsPopup { get { return _rateUsPopup; } }
        public NoInternetConnectionPopup NoInternetConnectionPopup { get { return _noInternetConnectionPopup; } }
        public RewardPopup RewardPopup { get { return _rewardPopup; } }
        public InboxMessagesPopup InboxMessagesPopup { get { return _inboxMessagesPopup; } }
        public SocialActivityPopup SocialActivityPopup { get { return _socialActivityPopup; } }
        public InviteConfirmPopup InviteConfirmPopup { get { return _inviteConfirmPopup; } }
        public BeatedFriendsPopup BeatedFriendsPopup { get { return _beatedFriendsPopup; } }
        public NewRecordPopup NewRecordPopup { get { return _newRecordPopup; } }
        public DailyBonusPopup DailyBonusPopup { get { return _dailyBonusPopup; } }
        public PowerupPurchasePopup PowerupPurchasePopup { get { return _powerupPurchasePopup; } }
        public PurchaseSuccessPopup PurchaseSuccessPopup { get { return _purchaseSuccessPopup; } }
        public PurchaseFailedPopup PurchaseFailedPopup { get { return _purchaseFailedPopup; } }
        public TutorialPopup TutorialPopup { get { return _tutorialPopup; } }
        public VideoAdvertisementNoOffersPopup VideoAdvertisementNoOffersPopup { get { return _videoAdvertisementNoOffersPopup; } }
        public VideoAdvertisementSuccessPopup VideoAdvertisementSuccessPopup { get { return _videoAdvertisementSuccessPopup; } }
        public LoadingPopup LoadingPopup { get { return _loadingPopup; } }
        public ContentLockerPopup ContentLockerPopup { get { return _contentLockerPopup; } }
        public AskFriendsPopup AskFriendsPopup { get { return _askFriendsPopup; } }

        public void Initialize()
        {
            _popupStack.Clear();
        }

        public void Release()
        {
            _popupStack.Clear();
        }

        /// <summary>
        /// A popup that is shown goes on top of the stack; a window that is shown takes the place of
        /// the window shown before it, and the popups open over that one close.
        /// </summary>
        public void Show(UIViewBase view)
        {
            var popup = view as UIPopupView;
            if (popup != null)
            {
                PushToPopupStack(popup);
            }
            else if (view is UIWindowView)
            {
                HideCurrentPopups();
                foreach (UIWindowView window in new UIWindowView[] { _menuWindow, _loadingWindow, _lobbyWindow, _inGameWindow })
                {
                    if (window != view && window.IsVisible()) Hide(window);
                }
            }

            view.Show();
        }

        public void Hide(UIViewBase view)
        {
            var popup = view as UIPopupView;
            if (popup != null)
            {
                _popupStack.Remove(popup);
            }

            view.Hide();
        }

        /// <summary>
        /// Puts the popup on top of the stack, once, and links it to the popup that was on top.
        /// </summary>
        public void PushToPopupStack(UIPopupView popup)
        {
            _popupStack.Remove(popup);
            popup.SetPreviousPopup(GetCurrentPopup());
            _popupStack.Add(popup);
        }

        public bool HasOpenedPopups()
        {
            return _popupStack.Count > 0;
        }

        public UIPopupView GetCurrentPopup()
        {
            return _popupStack.Count > 0 ? _popupStack[_popupStack.Count - 1] : null;
        }

        public void HideCurrentPopup()
        {
            var popup = GetCurrentPopup();
            if (popup != null)
            {
                Hide(popup);
            }
        }

        public void HideCurrentPopups()
        {
            while (HasOpenedPopups())
            {
                HideCurrentPopup();
            }
        }
    }
}
