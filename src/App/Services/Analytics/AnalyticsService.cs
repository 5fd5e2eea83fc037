using System.Collections.Generic;
using com.adjust.sdk;
using DeltaDNA;
using Modules.App.Data.Gifts;
using Modules.App.Data.Powerups;
using Modules.App.Data.Purchases;
using Modules.App.Data.Settings.Configuration.Client;
using Modules.App.Data.Settings.Configuration.Tracking.Adjust;
using Modules.App.Data.Settings.Configuration.Tracking.Delta;
using Modules.App.Data.Users;
using UnityEngine;

namespace Modules.App.Services.Analytics
{
	/// <summary>
	/// Sends the app's events to Adjust and deltaDNA. Each SDK is started only when its platform
	/// configuration is enabled; events for an SDK that is not started are dropped.
	/// </summary>
	public class AnalyticsService
	{
		/// <summary>
		/// Prefix of the per-id PlayerPrefs key; id "42" gives "analytics_user_42".
		/// </summary>
		private const string NewUserKey = "analytics_user_";

		private ClientConfiguration _clientConfiguration;
		private AdjustPlatformConfiguration _adjustConfiguration;
		/// <summary>
		/// Set only after Adjust.start has run, and every Adjust event call checks it.
		/// OpenAdjustRedirectURL checks only the configuration, so it opens the link even when
		/// Adjust is not started.
		/// </summary>
		private bool _isAdjustStarted;

		private DDNA DeltaDNA
		{
			get { return Singleton<DDNA>.Instance; }
		}

		public void Initialize(ClientConfiguration clientConfiguration, AdjustConfiguration adjustConfiguration, DeltaDNAConfiguration deltaConfiguration)
		{
			_clientConfiguration = clientConfiguration;

			// A null or disabled platform configuration leaves Adjust unstarted, and Adjust events
			// are then dropped.
			_adjustConfiguration = adjustConfiguration.GetPlatformConfiguration();
			if (_adjustConfiguration != null && _adjustConfiguration.IsEnabled)
			{
				Adjust.start(new AdjustConfig(_adjustConfiguration.Token, _adjustConfiguration.Environment));
				_isAdjustStarted = true;
			}

			DeltaDNAPlatformConfiguration delta = deltaConfiguration.GetPlatformConfiguration();
			// The deltaDNA instance is a singleton shared by the app, so HasStarted keeps a second
			// Initialize from starting it again.
			if (delta != null && delta.IsEnabled && !DeltaDNA.HasStarted)
			{
				DeltaDNA.StartSDK(delta.EnvironmentKey, delta.CollectUrl, delta.EngageUrl, null);
			}
		}

		/// <summary>
		/// Clears only this service's state. Adjust stops receiving events from it, while deltaDNA
		/// stays started and RecordEvent still sends to it.
		/// </summary>
		public void Release()
		{
			_clientConfiguration = null;
			_adjustConfiguration = null;
			_isAdjustStarted = false;
		}

		/// <summary>
		/// True the first time an id is seen on this device.
		/// </summary>
		public bool CheckNewUser(string originalId)
		{
			string key = NewUserKey + originalId;
			// PlayerPrefs.GetInt returns 0 for a missing key, so an unseen id passes. The flag is
			// set before returning true, so the next call for that id returns false.
			if (PlayerPrefs.GetInt(key) == 1)
			{
				return false;
			}

			PlayerPrefs.SetInt(key, 1);
			return true;
		}

		#region Adjust

		public void LogAdjustEvent(string eventName)
		{
			if (_isAdjustStarted)
			{
				Adjust.trackEvent(new AdjustEvent(eventName));
			}
		}

		public void LogAdjustLevelCompleted(int levelNumber)
		{
			// Level 12 gives the event name "Level12Completed".
			LogAdjustEvent("Level" + levelNumber + "Completed");
		}

		public void LogAdjustPurchase(Purchase purchase)
		{
			if (!_isAdjustStarted)
			{
				return;
			}

			AdjustEvent adjustEvent = new AdjustEvent("Purchase");
			adjustEvent.setRevenue(purchase.Price.Price, purchase.Price.Currency);
			Adjust.trackEvent(adjustEvent);
		}

		/// <summary>
		/// Opens the Adjust tracker link of the app's token.
		/// </summary>
		public void OpenAdjustRedirectURL()
		{
			if (_adjustConfiguration != null)
			{
				Application.OpenURL("https://app.adjust.com/" + _adjustConfiguration.Token);
			}
		}

		#endregion

		#region deltaDNA

		public void LogDDNANewPlayerEvent()
		{
			RecordEvent("newPlayer", null);
		}

		public void LogDDNAOfflineConnectEvent()
		{
			RecordEvent("offlineConnect", null);
		}

		public void LogDDNAClientDeviceEvent()
		{
			RecordEvent("clientDevice", null);
		}

		public void LogDDNAGameStartedEvent()
		{
			RecordEvent("gameStarted", new Dictionary<string, object>
			{
				{ "clientVersion", _clientConfiguration != null ? _clientConfiguration.GetFullVersion() : null }
			});
		}

		public void LogDDNALoadStartedEvent(LoadingStepType loadingStep, string refType = null)
		{
			RecordEvent("loadStarted", new Dictionary<string, object>
			{
				{ "loadingStep", loadingStep.ToString() },
				{ "refType", refType }
			});
		}

		public void LogDDNASocialConnectToLanmeza()
		{
			RecordEvent("socialConnect", null);
		}

		public void LogDDNAIsTester()
		{
			RecordEvent("isTester", null);
		}

		public void LogDDNAMissionsEvents(string eventName, int levelNumber)
		{
			RecordEvent(eventName, new Dictionary<string, object> { { "missionID", levelNumber } });
		}

		public void LogDDNATutorialEvents(string eventName, int step)
		{
			RecordEvent(eventName, new Dictionary<string, object> { { "tutorialStep", step } });
		}

		public void LogDDNABoosterUsedEvent(PowerUpType powerUpType)
		{
			RecordEvent("boosterUsed", new Dictionary<string, object> { { "boosterName", powerUpType.ToString() } });
		}

		public void LogDDNAGiftsEvent(string eventName, Gift gift)
		{
			RecordEvent(eventName, new Dictionary<string, object>
			{
				{ "friendID", gift.Friend != null ? gift.Friend.UserId : null },
				{ "giftID", gift.Id }
			});
		}

		public void LogDDNAInviteSent(Friend friend)
		{
			RecordEvent("inviteSent", new Dictionary<string, object> { { "friendID", friend.UserId } });
		}

		public void LogDDNAPostSent(PostObjectsTypes postType)
		{
			RecordEvent("postSent", new Dictionary<string, object> { { "postType", postType.ToString() } });
		}

		public void LogDeltaDNAPurchase(Purchase purchase)
		{
			RecordEvent("transaction", new Dictionary<string, object>
			{
				{ "productID", purchase.Product.Id },
				{ "transactionType", purchase.TargetType.ToString() },
				{ "price", purchase.Price.Price },
				{ "currency", purchase.Price.Currency }
			});
		}

		private void RecordEvent(string eventName, Dictionary<string, object> parameters)
		{
			// A null parameter set is sent as an empty dictionary.
			DeltaDNA.RecordEvent(eventName, parameters ?? new Dictionary<string, object>());
		}

		#endregion
	}
}
