/*
 * Decides whether Adjust and DeltaDNA should receive events for the current player, and sends
 * startup and purchase events through the analytics service in the inherited injection context.
 * Each tracking check reads the platform configuration from the build environment and the current
 * player's tester flag. The purchase checks add a second gate for test purchases on top of that.
 * Initialize from the base class must run first, since every method goes through _appInject.
 */
using Modules.App.Controller.Commands.Base;
using Modules.App.Data.Levels;
using Modules.App.Data.Powerups;
using Modules.App.Data.Purchases;
using Modules.App.Data.Settings;
using Modules.App.Data.Settings.Configuration.Tracking.Adjust;
using Modules.App.Data.Settings.Configuration.Tracking.Delta;
using Modules.App.Data.Settings.Environment;

using Modules.App.Data.Users;
using UnityEngine;
using Common.Tools.Singleton;

namespace Modules.App.Controller.Commands
{
    public class AnalyticsCommands : CommandsBase
    {
        public AnalyticsCommands()
        {
            
        }
        #region Early Analytics

        public void TrackEarlyAnalytics()
        {
            Player player            = _appInject.PlayerModel.CurrentPlayer;
            string analyticsId       = _appInject.PlayerModel.CurrentPlayer.Hash;
            int userId               = _appInject.ServerCommands.GetUserId();
            // Resolved in priority order: the player's stored OriginalId, else the server user id
            // as text when one exists, else the player's Hash. Example: an empty OriginalId with
            // HasUserId true and id 42 gives "42"; with no user id it falls back to the Hash.
            // userId is fetched above even when it ends up unused.
            string originalId;
            
            if (string.IsNullOrEmpty(player.OriginalId))
            {
                originalId = !_appInject.ServerCommands.HasUserId() ? analyticsId : userId.ToString();
            }
            else
            {
                originalId = player.OriginalId;
            }

            // True only when DeltaDNA's current user id equals the Hash while the resolved
            // original id is something else, e.g. DeltaDNA id "abc", Hash "abc", original "42".
            // Only that case logs the offline-connect event below.
            bool isNewUser = DeltaDNA.Singleton<DeltaDNA.DDNA>.Instance.UserID == analyticsId &&
                             originalId != analyticsId;
            
            // The new-player event depends on the service's own check of the original id,
            // separately from isNewUser, so both events can fire in one call.
            if (_appInject.AnalyticsService.CheckNewUser(originalId))
            {
                _appInject.AnalyticsService.LogDDNANewPlayerEvent();
            }
            
            if (isNewUser)
            {
                _appInject.AnalyticsService.LogDDNAOfflineConnectEvent();
            }
            
            // Device and game-started events are logged on every call, after any new-player and
            // offline-connect events.
            _appInject.AnalyticsService.LogDDNAClientDeviceEvent();
            _appInject.AnalyticsService.LogDDNAGameStartedEvent();
        }

        #endregion

        #region DDNA - Adjust

        private bool IsAdjustTestPurchaseAvailable(bool isTestPurchase)
        {
            AppSettings appSettings                  = _appInject.AppModel.Settings;
            BuildEnvironment environment             = appSettings.BuildEnvironment;
            AdjustPlatformConfiguration configuration = environment.AdjustConfiguration.GetPlatformConfiguration();

            // A real purchase needs only tracking to be on; a test purchase also needs
            // AllowTrackTestPurchase in the Adjust platform configuration.
            if (IsAdjustTrack())
            {
                if (!isTestPurchase)
                {
                    return true;
                }

                if (isTestPurchase && configuration.AllowTrackTestPurchase)
                {
                    return true;
                }
            }

            return false;
        }
        
        private bool IsDeltaDNATestPurchaseAvailable(bool isTestPurchase)
        {
            AppSettings appSettings                       = _appInject.AppModel.Settings;
            BuildEnvironment environment                  = appSettings.BuildEnvironment;
            DeltaDNAPlatformConfiguration configuration = environment.DeltaConfiguration.GetPlatformConfiguration();

            // A missing DeltaDNA configuration blocks both real and test purchases before
            // IsDeltaDNATrack is consulted.
            if (configuration == null)
            {
                return false;
            }
            
            if (IsDeltaDNATrack())
            {
                if (!isTestPurchase)
                {
                    return true;
                }

                if (isTestPurchase && configuration.AllowTrackTestPurchase)
                {
                    return true;
                }
            }

            return false;
        }

        public bool IsAdjustTrack()
        {
            AppSettings appSettings                  = _appInject.AppModel.Settings;
            BuildEnvironment environment             = appSettings.BuildEnvironment;
            AdjustPlatformConfiguration configuration = environment.AdjustConfiguration.GetPlatformConfiguration();
            
            // Tracking is off when there is no platform configuration, when it is disabled, or
            // when there is no current player.
            if (configuration == null || !configuration.IsEnabled)
            {
                return false;
            }

            Player player = _appInject.PlayerModel.CurrentPlayer;

            if (player == null)
            {
                return false;
            }

            // Testers are tracked only when the configuration allows it; any other player is
            // tracked whenever the configuration is enabled.
            if (player.isTester && configuration.AllowTrackTester)
            {
                return true;
            }
			
            return !player.isTester;
        }
        
        public bool IsDeltaDNATrack()
        {
            AppSettings appSettings                       = _appInject.AppModel.Settings;
            BuildEnvironment environment                  = appSettings.BuildEnvironment;
            DeltaDNAPlatformConfiguration configuration = environment.DeltaConfiguration.GetPlatformConfiguration();
            
            // Same rules as IsAdjustTrack, applied to the DeltaDNA platform configuration and the
            // same tester flag.
            if (configuration == null || !configuration.IsEnabled)
            {
                return false;
            }

            Player player = _appInject.PlayerModel.CurrentPlayer;

            if (player == null)
            {
                return false;
            }
            
            if (player.isTester && configuration.AllowTrackTester)
            {
                return true;
            }
			
            return !player.isTester;
        }

        #endregion

        #region Purchase Events
        
        /// <summary>
        /// Each service decides through its own availability check, so a purchase blocked for
        /// Adjust can still reach DeltaDNA, and the reverse.
        /// </summary>
        public void LogPurchase(bool isTest, Purchase purchase)
        {
            LogAdjustPurchase(isTest, purchase);
            LogDeltaDNAPurchase(isTest, purchase);
        }
        
        private void LogAdjustPurchase(bool isTest, Purchase purchase)
        {
            if (IsAdjustTestPurchaseAvailable(isTest))
            {
                _appInject.AnalyticsService.LogAdjustPurchase(purchase);
            }
        }
        
        private void LogDeltaDNAPurchase(bool isTest, Purchase purchase)
        {
            if (IsDeltaDNATestPurchaseAvailable(isTest))
            {
                _appInject.AnalyticsService.LogDeltaDNAPurchase(purchase);
            }
        }
       
        #endregion
    }
}
