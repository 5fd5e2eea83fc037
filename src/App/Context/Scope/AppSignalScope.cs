/*
 * Holds the app's shared event channels, one Signal instance per event, which other code uses to
 * dispatch and listen through these public fields. Initialize creates every signal, then sets the
 * flag and raises Initialized synchronously. Release removes all listeners from each signal before
 * clearing its field. Every field is null before Initialize and after Release, so subscribing or
 * dispatching outside that window throws NullReferenceException.
 */
using Common.Tools.Signal.Impl;
using Modules.App.Context.Scope.Base;
using Modules.App.Data.Powerups;
using Modules.App.Data.Purchases;
using Modules.App.Data.Rewards;
using Modules.App.Data.Users;
using Modules.App.Services.Store;
using Modules.App.Services.Lanmeza.Type;
using Modules.App.View.UI.Panels.PopupsPanels.Tutorial;
using UnityEngine;

namespace Modules.App.Context.Scope
{
    public class AppSignalScope : AppScopeBase
    {
        // game
        public Signal<Purchase> PurchaseSuccessSignal;
        public Signal<Purchase, PurchaseFailTypes> PurchaseFailedSignal;
        public Signal<Reward> RewardSuccessSignal;
        public Signal<Reward> RewardFailedSignal;
        /// <summary>
        /// These three carry a single int value for lives, coins and social points respectively.
        /// </summary>
        public Signal<int> PlayerLifesChangedSignal;
        public Signal<int> PlayerCoinsChangedSignal;
        public Signal<int> PlayerSocialPointsChangedSignal;
        /// <summary>
        /// Power-up signals are keyed by PowerUpType, paired with an int count or with a bool
        /// allowed flag.
        /// </summary>
        public Signal<PowerUpType, int> PlayerPowerupsChangedSignal;
        public Signal<PowerUpType, bool> PlayerPowerupsAllowedSignal;
        /// <summary>
        /// Carries no payload; listeners receive only the notification.
        /// </summary>
        public Signal PlayerUpdateLevelsSignal;
        public Signal<bool> PlayerSfxSettingsChangedSignal;
        public Signal<bool> PlayerMusicSettingsChangedSignal;
        public Signal<float> PlayerCameraSettingsChangedSignal;

        /// <summary>
        /// Connect requests carry no payload, while the success signal delivers the
        /// ResultConnection.
        /// </summary>
        public Signal ConnectToLanmezaSignal;
        public Signal ConnectAsGuestSignal;
        public Signal<ResultConnection> LanmezaConnectSuccessSignal;
        public Signal LanmezaDownloadDataCompletedSignal;
        public Signal<Friend> FriendAvatarUpdateSignal;

        public Signal UITutorialStartedSignal;
        public Signal UITutorialEndedSignal;
        /// <summary>
        /// Dispatchers and listeners must pass the four values in this exact order: float,
        /// ArrowPositioningType, RectTransform, float.
        /// </summary>
        public Signal<float, ArrowPositioningType, RectTransform, float> UITutorialPositioningArrowSignal;
        public Signal UITutorialHideArrowSignal;
        public Signal CharacterPowerUpAnimationStartedSignal;

        /// <summary>
        /// Despite lacking the Signal suffix, this is an ordinary payload-free Signal created and
        /// cleared like the others.
        /// </summary>
        public Signal UIPurchaseMoves;

        /// <summary>
        /// Pairs a bool with the Reward it refers to.
        /// </summary>
        public Signal<bool, Reward> PlayerRewardCheckedSignal;
        public Signal<bool> RateUsCheckedSignal;
        public Signal<bool> ApplicationPauseSignal;

        /// <summary>
        /// Carries a long value delivered from the server.
        /// </summary>
        public Signal<long> CurrentTTimeFromServerSignal;

        public Signal ExternalPurchasesListLoaded;

		public Signal BackButtonPressedSignal;

        /// <summary>
        /// The check request carries nothing, and the result and state-change signals each carry
        /// one bool.
        /// </summary>
        public Signal CheckConnectionSignal;
        public Signal<bool> ConnectionCheckedSignal;
        public Signal<bool> ConnectionStateChangedSignal;

        /// <summary>
        /// A new signal must be declared here, created in Initialize and cleared in Release, or it
        /// will stay null or keep its listeners after teardown.
        /// </summary>
        public AppSignalScope(AppContext appContext) : base(appContext)
        {
        }

        public override void Initialize()
        {
            // Creation order does not matter because the signals are independent.
            // CharacterPowerUpAnimationStartedSignal is created in this first group even though it
            // is declared with the tutorial signals.
            PurchaseSuccessSignal = new Signal<Purchase>();
            PurchaseFailedSignal = new Signal<Purchase, PurchaseFailTypes>();
            RewardSuccessSignal = new Signal<Reward>();
            RewardFailedSignal = new Signal<Reward>();
            PlayerLifesChangedSignal = new Signal<int>();
            PlayerCoinsChangedSignal = new Signal<int>();
            PlayerSocialPointsChangedSignal = new Signal<int>();
            PlayerPowerupsChangedSignal = new Signal<PowerUpType, int>();
            PlayerPowerupsAllowedSignal = new Signal<PowerUpType, bool>();
            PlayerUpdateLevelsSignal = new Signal();
            PlayerSfxSettingsChangedSignal = new Signal<bool>();
            PlayerMusicSettingsChangedSignal = new Signal<bool>();
            PlayerCameraSettingsChangedSignal = new Signal<float>();
            CharacterPowerUpAnimationStartedSignal = new Signal();

            ConnectToLanmezaSignal = new Signal();
            ConnectAsGuestSignal = new Signal();
            LanmezaConnectSuccessSignal = new Signal<ResultConnection>();
            LanmezaDownloadDataCompletedSignal = new Signal();
            FriendAvatarUpdateSignal = new Signal<Friend>();

            UITutorialStartedSignal = new Signal();
            UITutorialEndedSignal = new Signal();
            UITutorialPositioningArrowSignal = new Signal<float, ArrowPositioningType, RectTransform, float>();
            UITutorialHideArrowSignal = new Signal();

            UIPurchaseMoves = new Signal();

            PlayerRewardCheckedSignal = new Signal<bool, Reward>();
            RateUsCheckedSignal = new Signal<bool>();
            ApplicationPauseSignal = new Signal<bool>();

            CurrentTTimeFromServerSignal = new Signal<long>();

            BackButtonPressedSignal = new Signal();

            ExternalPurchasesListLoaded = new Signal();

            CheckConnectionSignal = new Signal();
            ConnectionCheckedSignal = new Signal<bool>();
            ConnectionStateChangedSignal = new Signal<bool>();

            // Set only after every signal exists, so handlers of Initialized can subscribe to any
            // of them.
            _isInitialized = true;

            OnInitialized();
        }

        public override void Release()
        {
            // Listeners are removed before each field is nulled, so code still holding a signal
            // object can no longer reach the old subscribers. Calling Release before Initialize
            // throws at this first line.
            PurchaseSuccessSignal.RemoveAllListeners();
            PurchaseSuccessSignal = null;
            PurchaseFailedSignal.RemoveAllListeners();
            PurchaseFailedSignal = null;
            RewardSuccessSignal.RemoveAllListeners();
            RewardSuccessSignal = null;
            RewardFailedSignal.RemoveAllListeners();
            RewardFailedSignal = null;
            PlayerLifesChangedSignal.RemoveAllListeners();
            PlayerLifesChangedSignal = null;
            PlayerCoinsChangedSignal.RemoveAllListeners();
            PlayerCoinsChangedSignal = null;
            PlayerSocialPointsChangedSignal.RemoveAllListeners();
            PlayerSocialPointsChangedSignal = null;
            PlayerPowerupsChangedSignal.RemoveAllListeners();
            PlayerPowerupsChangedSignal = null;
            PlayerPowerupsAllowedSignal.RemoveAllListeners();
            PlayerPowerupsAllowedSignal = null;
            PlayerUpdateLevelsSignal.RemoveAllListeners();
            PlayerUpdateLevelsSignal = null;
            PlayerSfxSettingsChangedSignal.RemoveAllListeners();
            PlayerSfxSettingsChangedSignal = null;
            PlayerMusicSettingsChangedSignal.RemoveAllListeners();
            PlayerMusicSettingsChangedSignal = null;
            PlayerCameraSettingsChangedSignal.RemoveAllListeners();
            PlayerCameraSettingsChangedSignal = null;

            ConnectToLanmezaSignal.RemoveAllListeners();
            ConnectToLanmezaSignal = null;
            ConnectAsGuestSignal.RemoveAllListeners();
            ConnectAsGuestSignal = null;
            LanmezaConnectSuccessSignal.RemoveAllListeners();
            LanmezaConnectSuccessSignal = null;
            LanmezaDownloadDataCompletedSignal.RemoveAllListeners();
            LanmezaDownloadDataCompletedSignal = null;
            FriendAvatarUpdateSignal.RemoveAllListeners();
            FriendAvatarUpdateSignal = null;

            UITutorialStartedSignal.RemoveAllListeners();
            UITutorialStartedSignal = null;
            UITutorialEndedSignal.RemoveAllListeners();
            UITutorialEndedSignal = null;
            UITutorialPositioningArrowSignal.RemoveAllListeners();
            UITutorialPositioningArrowSignal = null;
            UITutorialHideArrowSignal.RemoveAllListeners();
            UITutorialHideArrowSignal = null;

            UIPurchaseMoves.RemoveAllListeners();
            UIPurchaseMoves = null;

            PlayerRewardCheckedSignal.RemoveAllListeners();
            PlayerRewardCheckedSignal = null;
            RateUsCheckedSignal.RemoveAllListeners();
            RateUsCheckedSignal = null;
            ApplicationPauseSignal.RemoveAllListeners();
            ApplicationPauseSignal = null;

            CurrentTTimeFromServerSignal.RemoveAllListeners();
            CurrentTTimeFromServerSignal = null;

            CharacterPowerUpAnimationStartedSignal.RemoveAllListeners();
            CharacterPowerUpAnimationStartedSignal = null;

			BackButtonPressedSignal.RemoveAllListeners();
			BackButtonPressedSignal = null;

            ExternalPurchasesListLoaded.RemoveAllListeners();
            ExternalPurchasesListLoaded = null;

            CheckConnectionSignal.RemoveAllListeners();
            CheckConnectionSignal = null;
            ConnectionCheckedSignal.RemoveAllListeners();
            ConnectionCheckedSignal = null;
            ConnectionStateChangedSignal.RemoveAllListeners();
            ConnectionStateChangedSignal = null;
        
        }
    }
}
