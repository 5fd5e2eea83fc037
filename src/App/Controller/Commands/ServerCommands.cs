/*
 * Runs the client's requests to the game server and writes each reply back into the local models.
 * It covers connecting and version checking, registering and logging in as a guest or through
 * Lanmeza, social features, purchases, power-ups, tutorials, level records and cheat requests.
 * Results come back through success and failure callbacks, and chained steps start the next
 * request only from the previous step's success callback. The shared state is the stored
 * description record: its UserId is the id sent with most requests, reads 0 until LoadDescription
 * runs, and is rewritten and saved by registration and Lanmeza login. When a new static config is
 * downloaded, ApplyStaticData rebuilds social levels, rewards and the store from the static model,
 * and a small countdown driven by UpdateTimeWait fires CallbackWaitOut once when it runs out.
 */
using System;
using System.Collections.Generic;
using Modules.App.Data.Gifts;
using Modules.App.Data.Levels;
using Modules.App.Data.Powerups;
using Modules.App.Data.Purchases;
using Modules.App.Data.Resources;
using Modules.App.Data.Settings;
using Modules.App.Data.Users;
using Modules.App.Services.Network;
using Modules.App.Services.Network.Data;
using Modules.App.Services.Network.Response;
using Modules.App.Services.SQLite.Wrap;
using UnityEngine;
using Common.Utils;
using Modules.App.Controller.Commands.Base;
using Modules.App.Services.Resource.Sprites.Const;

namespace Modules.App.Controller.Commands
{
	/// <summary>
	/// Keeps only the description record and the wait-timer state itself; every model, service and
	/// other command set is reached through the inherited _appInject.
	/// </summary>
	public class ServerCommands : CommandsBase
	{
		/// <summary>
		/// Starting value of the wait countdown; UpdateTimeWait subtracts each delta it is given
		/// from this value.
		/// </summary>
		private const float MaxTimeForCheckState = 1.0f;
		
		/// <summary>
		/// Cached description record from SQLGameService; null until LoadDescription runs, which
		/// makes HasUserId false and _userId 0.
		/// </summary>
		private SqlDescription _description;

		/// <summary>
		/// Time left in the wait countdown; it can go below 0 before the check in UpdateTimeWait
		/// sees it.
		/// </summary>
		private float _timeForCheckState;
		/// <summary>
		/// True while the countdown is armed; cleared when it fires or by StopTimeWait.
		/// </summary>
		private bool _checkState;
		/// <summary>
		/// While true, UpdateTimeWait neither counts down nor fires.
		/// </summary>
		private bool _pauseCheckState;

		/// <summary>
		/// Invoked once by UpdateTimeWait when an armed countdown runs out; StopTimeWait prevents
		/// the call.
		/// </summary>
		public Action CallbackWaitOut;

		/// <summary>
		/// 0 stands for an unregistered player, so requests made before registration send 0 as the
		/// user id.
		/// </summary>
		int _userId
		{
			get { return HasUserId() ? _description.UserId : 0; }
		}
		
		public ServerCommands()
		{
			
		}	

		/// <summary>
		/// Sends text to the Server debug group so these messages can be filtered together.
		/// </summary>
		void DebugLog(string log)
		{
			DebugUtils.Log(log, DebugGroup.Server);
		}	

		#region MAIN_LOGIC_API

		/// <summary>
		/// Connection to server for game
		/// </summary>
		/// <param name="onSuccess">Success callback</param>
		/// <param name="onFail">Fail callback</param>
		/// <param name="onOut">Out of connection</param>
		public void Connection(Action onSuccess, Action onFail, Action onOut)
		{
			DebugLog("Connection");
			// The record is loaded and saved before the connectivity check, so _userId is valid
			// even on the offline path.
			LoadDescription();
			// Offline ends here through onOut only; neither onSuccess nor onFail is called.
			if (!NetworkService.IsConnect())
			{
				if (onOut != null) onOut();
				return;
			}
			ConnectionServer(() =>
			{
				if (HasUserId())
				{
					// Registers again when the player read from the database has no token but the
					// in-memory current player has one; otherwise the connection succeeds at once.
					if (string.IsNullOrEmpty(_appInject.PlayerCommands.GetPlayerFromDB().Token) && !string.IsNullOrEmpty(_appInject.PlayerModel.CurrentPlayer.Token))
					{
						Register(onSuccess, onFail);
					}
					else
					{
						if(onSuccess!= null) onSuccess.Invoke();
					}
					
				}
				else
				{
					// No stored user id yet, so a new one is registered first; Register reports to
					// the same callbacks.
					Register(onSuccess, onFail);
				}
			}, onFail);
		}

		/// <summary>
		/// Login connection the server
		/// </summary>
		/// <param name="onSuccess">Success callback</param>
		/// <param name="onFail">Fail callback</param>
		public void CommonLogin(Action onSuccess, Action onFail, Action onOut)
		{
			DebugLog("CommonLogin");
			// Offline goes to onOut, not onFail, just as in Connection.
			if (!NetworkService.IsConnect())
			{
				if(onOut != null)
					onOut();
				return;
			}
			DebugLog("HasUserId = " + HasUserId() + "\n User id = " + _userId);
			// Without a user id the player is registered first and Login runs with the id that
			// Register stored.
			if (!HasUserId())
			{
				Register(()=>
				{
					Login(onSuccess, onFail);
				}, onFail);
			}
			else
			{
				// Both token checks are read up front so their combination decides whether to
				// register again.
				bool localToken = _appInject.PlayerCommands.HasLocalLanmezaToken();
				bool sqlToken = _appInject.PlayerCommands.HasSqlLanmezaToken();

				DebugLog("Local Token = " + localToken + "\n SQL Token = " + sqlToken);
				// A Lanmeza token held locally but missing from SQL also leads to a new
				// registration before login; every other case logs in directly.
				if (localToken && !sqlToken)
				{
					Register(()=>
					{
						Login(onSuccess, onFail);
					}, onFail);
				}
				else
				{
					Login(onSuccess, onFail);
				}
			}
		}

		public void ConnectionServer(Action onCompleted, Action onFail)
		{
			DebugLog("ConnectionServer");
			// Offline counts as completed here and onCompleted is called, while Login and Register
			// call onFail in the same case.
			if (!NetworkService.IsConnect())
			{
				if (onCompleted != null)
					onCompleted();
				return;
			}

			// A successful greeting completes without downloading anything, so the static data
			// already loaded stays in use.
			_appInject.NetworkService.GreetingServer(_description,
				() =>
				{
					DebugLog("greting Server Success 1\n");
                    DebugLog("greting Server Success InitializeProdutcsData : Completed \n");
                    if (onCompleted != null)
						onCompleted();
				}, (errorCode) =>
				{
					DebugLog("greting server error : "+errorCode+"\n");
					// Only ClientVersionIsNotCorrect ends in failure; any other error code is
					// treated as an out-of-date static config and starts a download.
					if (errorCode == ResponseStatus.ClientVersionIsNotCorrect)
					{
						DebugLog("ClientVersionIsNotCorrect");
						if (onFail != null)
							onFail.Invoke();
					}
					else
					{
						DebugLog("StaticConfigNotActual");
						DebugLog("Download static \n");
						_appInject.NetworkService.DownloadStatic((staticData) =>
						{
							// The downloaded version goes into the description before it is saved,
							// so the next LoadDescription does not replace it with an older one.
							_description.StaticVersion = staticData.static_version;
							_appInject.StaticModel.ApplyStaticData(staticData);
							_appInject.ClientService.SaveStaticData(staticData);
							SaveDescription();
							// ApplyStaticData runs after the model has been updated, so it builds
							// from the new data before CheckTestDevice runs and completion is
							// reported.
							ApplyStaticData();
							_appInject.PlayerCommands.CheckTestDevice();
							
							if (onCompleted != null)
								onCompleted.Invoke();
						}, (error) =>
						{
							DebugLog("Download static : FAIL " + error);
							if (onFail != null)
								onFail();
						});
					}
				});
		}


		#region APPLY_STATIC_DATA

		/// <summary>
		/// Rebuilds the data derived from the static model; Login does not call it, it runs after a
		/// static download or wherever a caller invokes it.
		/// </summary>
		public void ApplyStaticData()
		{
			DebugLog("ApplyStaticData");
			// Constants must be applied first because later steps read them: SocialRewardGift uses
			// SocialGiftLife and the store uses the moves and lives restore values.
			ConstantStatic.ApplyConstantsStatic(_appInject.StaticModel);
			ApplySocialExp();
			// RewardsList is replaced before ApplySocialRewardsData appends to it, so calling this
			// again does not duplicate rewards.
			_appInject.RewardModel.RewardsList = new List<Data.Rewards.Reward>();
			_appInject.TimeLifeController.UpdateTimeline();
			ApplySocialRewardsData();
			_appInject.LevelsCommands.LoadLevelsStatic();
			ApplyStoreData();
		}

		private void ApplySocialExp()
		{
			DebugLog("ApplySocialExp");
			SocialItemStatic[] items = _appInject.StaticModel.SocialExp;
			// A missing or empty list returns before Reset, so the social items already in the
			// model stay as they were.
			if (items == null || items.Length == 0)
			{
				return;
			}

			_appInject.SocialModel.Reset();
			var result = new Data.Socials.SocialItem[items.Length];
			// Each static row becomes one item that is added to the model by its level and also
			// kept in the flat Items array, in the same order.
			for (int i = 0; i < items.Length; i++)
			{
				result[i] = new Data.Socials.SocialItem();
				result[i].Id = items[i].id;
				result[i].SubLevel = items[i].sublevel;
				result[i].Exp = items[i].exp;
				_appInject.SocialModel.AddItemWithLevel(items[i].level, result[i]);
			}

			_appInject.SocialModel.Items = result;
		}

		private void ApplySocialRewardsData()
		{
			DebugLog("ApplySocialRewardsData");

			// The friend-gift reward is added before the static rewards, even when the static list
			// is empty.
			SocialRewardGift();

			SocialRewardStatic[] items = _appInject.StaticModel.SocialRewards;
			if (items == null || items.Length == 0)
			{
				return;
			}

			
			for (int i = 0; i < items.Length; i++)
			{
				SocialRewardStatic itemStatic = items[i];
				Data.Rewards.Reward reward = new Data.Rewards.Reward();
				reward.Resource = new VirtualResource();
				reward.RewardForAction = Data.Rewards.RewardForActionType.BonusForSocialAction;
				reward.Id = itemStatic.id;
				reward.Tag = itemStatic.tag;
				reward.Title = itemStatic.title;
				reward.Description = itemStatic.description;

				// Gold takes precedence over lives and lives over power-ups: a row with
				// reward_gold 50 and reward_life 2 yields 50 Coins. A row with none of them keeps
				// the default resource.
				if (itemStatic.reward_gold > 0)
				{
					reward.Resource.Type = VirtualResourceType.Coins;
					reward.Resource.Amount = itemStatic.reward_gold;
				}
				else if (itemStatic.reward_life > 0)
				{
					reward.Resource.Type = VirtualResourceType.Lifes;
					reward.Resource.Amount = itemStatic.reward_life;
				}
				else if (itemStatic.powerup != null && itemStatic.powerup.Length > 0)
				{
					// Only the first power-up entry is used; its id is mapped through
					// PowerUpConsts, and an unknown id gives None.
					RewardPowerUp powerUp = itemStatic.powerup [0];
					reward.Resource.Type = GetResoursePowerUpTypeById(powerUp.powerup_id);
					reward.Resource.Amount = powerUp.powerup_count;

				}

				_appInject.RewardModel.RewardsList.Add(reward);

			}
		}

		private void SocialRewardGift()
		{
			// This reward has no Id; SocialAcceptGift finds it by its GiftFromFriend action type
			// instead.
			Data.Rewards.Reward reward = new Data.Rewards.Reward();
			reward.Title = "gpr_subtitle";
			reward.Description = "gpr_desc";
			reward.Tag = "purchase_lives";
			reward.Resource = new VirtualResource();
			reward.Resource.Type = VirtualResourceType.Lifes;
			reward.Resource.Amount = ConstantStatic.SocialGiftLife;
			reward.RewardForAction = Data.Rewards.RewardForActionType.GiftFromFriend;
			_appInject.RewardModel.RewardsList.Add(reward);
		}

		private void ApplyStoreData()
		{
			DebugLog("ApplyStoreData");
			// External purchases are built first and internal ones second; each step writes to its
			// own store list.
			ApplyExternalPurchases();
			ApplyInternalPurchases();
		}

		private void ApplyExternalPurchases()
		{

			InAppsItem[] items = _appInject.StaticModel.InApps;
			// The external list is reset before it is refilled, so repeated calls replace the
			// entries instead of appending to them.
			_appInject.StoreModel.ResetExternalPurchase();
			for (int i = 0; i < items.Length; i++)
			{
				Purchase purchase = new Purchase();
				purchase.Price = new PurchasePrice();
				purchase.Product = new PurchaseProduct();
				purchase.Product.Resource = new VirtualResource();
				purchase.TargetType = PurchaseTargetType.External;
				purchase.Product.Id = items[i].package_id;
				purchase.Product.Tag = items[i].tag;
				purchase.Product.BaseAmount = items[i].gold;
				purchase.Product.AdditionalAmount = items[i].gold_bonus;
				// The coins granted are the base plus the bonus: gold 100 with gold_bonus 20 gives
				// 120, while BaseAmount and AdditionalAmount keep the two parts apart.
				purchase.Product.Resource.Amount = items[i].gold + items[i].gold_bonus;
				purchase.Product.Resource.Type = VirtualResourceType.Coins;
				// The price is only given the type Cash; no price amount is set here.
				purchase.Price.Type = VirtualResourceType.Cash;

				_appInject.StoreModel.AddExternalPurchase(purchase); 
			}
		}

		/// <summary>
		/// Builds a purchase paid in coins with no bonus, where the amount is both the base amount
		/// and the granted resource amount.
		/// </summary>
		private void AddInternalPuchase(string id, string tag, int amount, int cost, VirtualResourceType type)
		{

			Purchase purchase = new Purchase();
			purchase.Price = new PurchasePrice();
			purchase.Product = new PurchaseProduct();
			purchase.Product.Resource = new VirtualResource();
			purchase.TargetType = PurchaseTargetType.Internal;
			purchase.Product.Id = id;
			purchase.Product.Tag = tag;
			purchase.Product.BaseAmount = amount;
			purchase.Product.AdditionalAmount = 0;
			purchase.Product.Resource.Amount = amount;
			purchase.Product.Resource.Type = type;
			purchase.Price.Price = cost;
			purchase.Price.Type = VirtualResourceType.Coins;

			_appInject.StoreModel.AddInternalPurchase(purchase);
		}

		private void ApplyInternalPurchases()
		{
            foreach(var item in _appInject.StaticModel.PowerUps)
            {
                // Product ids come from the sprite template filled with the static power-up id.
                string productId = string.Format(AppSprites.PowerupPurchaseTemplate, item.id);
                string atlasTag = string.Empty;
                // Static ids 1 to 5 pick a sprite tag; any other id keeps an empty tag but the
                // purchase is still added.
                switch (item.id)
                {
                    case 1:
                        atlasTag = AppSprites.PowerupPurchaseRemoveOne;
                        break;
                    case 2:
                        atlasTag = AppSprites.PowerupPurchaseRemoveLine;
                        break;
                    case 3:
                        atlasTag = AppSprites.PowerupPurchaseSwapTwo;                        
                        break;
                    case 4:
                        atlasTag = AppSprites.PowerupPurchaseRemove3Area3x3;
                        break;
                    case 5:
                        atlasTag = AppSprites.PowerupPurchaseShuffle;
                        break;
                }
                // The static reward_count is the amount bought and condition_gold is the coin
                // cost.
                AddInternalPuchase(productId, atlasTag, item.reward_count, item.condition_gold, GetResoursePowerUpTypeById(item.id));

            }

            // The lives refill is added with amount 0 and type LifesRefill; the moves purchase
            // uses the static restore count and cost.
            AddInternalPuchase("lifesRefillPurchase", AppSprites.PurchaseLives, 0,  ConstantStatic.FullLifesRestoreCost, VirtualResourceType.LifesRefill);
            AddInternalPuchase("movesPurchase", AppSprites.PurchaseMoves, ConstantStatic.MovesRestoreCount, ConstantStatic.MovesRestoreCost, VirtualResourceType.Moves);
		}

		#endregion

		/// <summary>
		/// Initialize description local
		/// </summary>
		public void LoadDescription()
		{
			// The record comes from SQL, and its static version is then overwritten with the one
			// the static model holds and saved at once.
			_description = _appInject.SQLGameService.GetDescription();
			_description.StaticVersion = _appInject.StaticModel.StaticVersion;
			SaveDescription();
		}

		private void SaveDescription()
		{
			_appInject.SQLGameService.SetDescription(_description);
		}


		public bool HasAuthKey()
		{
			// Delegates to the network service; the description record plays no part here.
			return _appInject.NetworkService.HasAuthkey();
		}

		public bool HasUserId()
		{
			// False both before LoadDescription has run and when the stored id is 0.
			return !(_description == null || _description.UserId == 0);
		}


		/// <summary>
		/// Get user id
		/// </summary>
		/// <returns>returned user id, if player not reg - return 0</returns>
		public int GetUserId()
		{
			// Returns 0 until a user id has been registered or loaded.
			return _userId;
		}
		#endregion

		#region NETWORK_FUNCTION

		/// <summary>
		/// Login user connection to the server
		/// </summary>
		/// <param name="onCompleted">Login completed callback</param>
		/// <param name="onFail">Login fail callback</param>
		public void Login(Action onCompleted, Action onFail)
		{
			DebugLog("Login");
			// Offline and a missing user id both end in onFail here, unlike CommonLogin, which
			// uses onOut when offline.
			if (!NetworkService.IsConnect())
			{
				if (onFail != null)
					onFail();
				return;
			}

			bool hasUserId= HasUserId();
			DebugLog("hasUserId = "+hasUserId);
			if (!hasUserId)
			{
				if (onFail != null)
					onFail();
				return;
			}

			// With Lanmeza connected, the login also syncs friends and their progress; otherwise a
			// plain guest login follows.
			if (_appInject.LanmezaCommands.IsLanmezaConnected())
			{
				Player player = _appInject.PlayerModel.CurrentPlayer;
				// The id from before the login is kept so that every failure path can restore it
				// through ResetToGuestSession.
				int lastUserId = _description.UserId;
				// Sends the current server id together with the player's Lanmeza user id.
				_appInject.NetworkService.LoginLanmeza(false, _userId, player.UserId, (response)=>
				{
					// Updates the known friends from the reply and collects the ids of friends
					// that still have no server id; those are registered below.
					string[] ids = SynchonizationServerLanmezaId(response.timestamp, response.gamestate.user_friends);
					_appInject.LanmezaCommands.DownloadFriendsPhoto(_appInject.FriendModel.GetFriendsId());
					// The reply's user id replaces the stored one and is saved before the
					// follow-up requests, so they send the new id.
					_description.UserId = response.gamestate.user_model.id;
					SaveDescription();

					// A fake name is sent as an empty string; this request has no callbacks, so
					// its result does not affect the login.
					string nick = _appInject.PlayerModel.CurrentPlayer.Name;
					if (_appInject.PlayerModel.CurrentPlayer.isFakeName)
						nick = String.Empty;

					SetUserName(nick, null, null);


						// Chain: register new friends, then fetch the friends' progress, then
						// apply the game state. A failure at any of the three steps resets to the
						// guest session and calls onFail.
						RegisterSocialFriends(ids,()=>
						{
							SocialRatingProgress(() =>
							{
								player.isTester = response.gamestate.is_admin == 1; 
								_appInject.PlayerCommands.SetGameProgress(response.timestamp, response.gamestate);
								// Example: if account_conversion has an entry whose lanmeza_id
								// equals the player's UserId and whose user_id is 42, OriginalId
								// becomes "42"; with no match it is the id stored before this
								// login.
								int originalUserID = FindOriginalUserID(response.gamestate.user_model.id, response.gamestate.account_conversion);
								player.OriginalId = originalUserID == -1 ? lastUserId.ToString() : originalUserID.ToString(); 
							
								_appInject.AnalyticsService.LogDDNASocialConnectToLanmeza();
								if (player.isTester)
								{
									_appInject.AnalyticsService.LogDDNAIsTester();
								}
								// The Adjust event is logged only when LoginLanmezaCount is
								// exactly 1.
								if (player.LoginLanmezaCount == 1)
								{
									_appInject.AnalyticsService.LogAdjustEvent("LanmezaLogin");
								}

								// Store products are initialised only when none exist yet; both
								// login paths do this.
								if (!_appInject.StoreService.HasProducts())
								{
									DebugLog("Initialize ProductsData from LoginLanmeza");
									_appInject.StoreService.InitializeProductsData();
								}
								if (onCompleted != null)
									onCompleted();


							},()=>
							{
								ResetToGuestSession(lastUserId);
								if (onFail != null)
									onFail();
							});
						
					}, ()=>
					{
						ResetToGuestSession(lastUserId);
						if (onFail != null)
							onFail();
					});
				}, ()=>
				{
					ResetToGuestSession(lastUserId);
					if (onFail != null)
						onFail();
				});
			}
			else
			{
				// Guest path: it applies the tester flag and the game state, and a failure goes
				// straight to onFail with no reset.
				_appInject.NetworkService.Login(false, _userId, (response) =>
				{
					Player player = _appInject.PlayerModel.CurrentPlayer;
					player.isTester = response.gamestate.is_admin == 1;
					_appInject.PlayerCommands.SetGameProgress(response.timestamp, response.gamestate);

					if (!_appInject.StoreService.HasProducts())
					{		
						DebugLog("Initialize ProductsData from Login");
						_appInject.StoreService.InitializeProductsData();
					}

					if (player.isTester)
					{
						_appInject.AnalyticsService.LogDDNAIsTester();
					}
					if (player.LoginGuestCount == 1)
					{
						_appInject.AnalyticsService.LogAdjustEvent("GuestLogin");
					}

					onCompleted();
				}, onFail);
			}
			
		}

		/// <summary>
		/// Returns the user_id of the conversion entry whose lanmeza_id matches the current player,
		/// or -1 when none match or the list is empty. The first match wins.
		/// </summary>
		private int FindOriginalUserID(int id, AcountConversion[] conv)
		{
			if(conv == null || conv.Length == 0)
				return -1;

			Player player = _appInject.PlayerModel.CurrentPlayer;
			for (int i = 0, cnt = conv.Length; i < cnt; i++)
			{
				if (conv[i].lanmeza_id.Equals(player.UserId))
				{
					return conv[i].user_id;
				}
			}
			return -1;
		}

		/// <summary>
		/// Undoes a partial Lanmeza login: it clears the Lanmeza access token, reloads and saves
		/// local player 0, restores the earlier user id and empties the friends dictionary.
		/// </summary>
		private void ResetToGuestSession(int lastUserId)
		{
			DebugLog("ResetToGuestSession "+lastUserId);
			_appInject.LanmezaService.AccessToken = String.Empty;
			_appInject.PlayerCommands.LoadLocalPlayer(0);
			_appInject.PlayerCommands.SaveLocalPlayer(true);
			_description.UserId = lastUserId;
			SaveDescription();
			_appInject.FriendModel.Friends = new Dictionary<string, Friend>();
		}

		public void Register(Action onCompleted, Action onFail)
		{
			DebugLog("Register");
			// Offline fails at once and nothing is sent.
			if (!NetworkService.IsConnect())
			{
				if (onFail != null)
					onFail();
				return;
			}

			// The device id from Unity's SystemInfo is sent with both kinds of registration.
			string hardID = SystemInfo.deviceUniqueIdentifier;
			if (_appInject.LanmezaCommands.IsLanmezaConnected())
			{
				Player player = _appInject.PlayerModel.CurrentPlayer;
				// Lanmeza registration also sends the current id, which may be 0, and the player's
				// Lanmeza user id.
				_appInject.NetworkService.RegisterLanmeza(_userId, hardID, player.UserId, (RegisterResponse response) =>
				{
					// On success the new user id is stored and saved before the country code is
					// fetched; if the country code request fails, the whole registration reports
					// failure.
					ServerRegisterResponseProcessing(response);
					GetCountryCode(onCompleted, onFail);
				}, (int errorCode) =>
				{
					// Error code 106 is handled like success, except that the stored user id stays
					// unchanged; any other code fails.
					if (errorCode == 106)
					{
						GetCountryCode(onCompleted, onFail);
					}
					else
					{
						if (onFail != null)
							onFail();
					}
				});
			}
			else
			{
				_appInject.NetworkService.Register(hardID, (response) =>
				{
					ServerRegisterResponseProcessing(response);
					GetCountryCode(onCompleted, onFail);
				}, onFail);
			}

		}

		/// <summary>
		/// Sends an Android purchase to the server for checking. data[0] is used as the signed data
		/// and data[1] as the receipt; each is turned into text with ToString and sent as Base64 of
		/// its UTF-8 bytes.
		/// </summary>
		public void InApp(object[] data, Action<string, int, bool> onCompleted, Action onFail)
		{
			DebugLog("InApp");
			AppSettings appSettings = _appInject.AppModel.Settings;
			Data.Settings.Environment.BuildEnvironment environment = appSettings.BuildEnvironment;
			Data.Settings.Configuration.Store.IAPConfiguration iap = environment.IAPConfiguration;
			DebugLog("Check ANDROID Purchase");
		
			string signature = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(data[0].ToString()));
			DebugLog("Line 0");
			string receipt = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(data[1].ToString()));
			DebugLog("Line 1");
			InAppArgs args = new InAppArgs();
			args.userId = _userId;
			args.signedData = signature;
			args.receipt = receipt;
			// Whether the server checks against test verification comes from the build
			// environment's IAP configuration.
			args.isTestInApp = iap.IsTestServerVerification;
			DebugLog("Line 2");
			_appInject.NetworkService.InappAndroid(args, (InAppResponse response) =>
			{
				// Resources are applied with timestamp 0, and the coin count is then set from the
				// same user model.
				_appInject.PlayerCommands.SetGameResources(0,response.user_model);
				_appInject.CoinsCommands.SetConins(response.user_model.gold);

				// The count is read before MakePurchase records this purchase, so onCompleted gets
				// the number of earlier purchases of the product: with two before, it receives 2.
				int purchaseCount = _appInject.PurchasesCommands.GetAmountPurchaseMade(response.product_id);
				_appInject.PurchasesCommands.MakePurchase(response.product_id);

				if (onCompleted != null)
					onCompleted(response.product_id, purchaseCount, response.is_test == 1);
			}, (errorCode) =>
			{
				if (onFail != null)
					onFail();
			});
		}


		public void RegisterSocialFriends(string[] friendsId, Action onCompleted, Action onFail)
		{
			DebugLog("RegisterSocialFriends");
			// With nothing to register the method completes without a request; Login relies on
			// this when every friend already has a server id.
			if (friendsId == null || friendsId.Length == 0)
			{
				if (onCompleted != null)
					onCompleted();
				return;
			}

			_appInject.NetworkService.RegisterSocialFriends(_userId, friendsId, (FriendsRegisterResponse response) =>
			{
				// Reapplies the friend data from the reply; the returned ids are not needed here.
				SynchonizationServerLanmezaId(response.timestamp, response.user_friends);

				if (onCompleted != null)
					onCompleted();

			},(int errorCode)=>
			{
				if (onFail != null)
					onFail();
			});
		}

		public void SocialRatingProgress(Action onCompleted, Action onFail)
		{
			DebugLog("SocialRatingProgress");
			_appInject.NetworkService.SocialRatingProgress(_userId, (response)=>
			{
				// A reply with no progress list completes without changing any friend.
				if (response.friends_progress == null)
				{
					if (onCompleted != null)
						onCompleted();
					return;
				}
				
				FriendProgress[] items = response.friends_progress;
				for (int i = 0; i < items.Length; i++)
				{
					// Server user ids are ints, and appending an empty string makes the string key
					// that FriendModel looks up; users it does not know are skipped.
					Friend friend = _appInject.FriendModel.GetFriendByUserId(items[i].user_id + string.Empty);
					if (friend == null)
					{
						continue;
					}
					friend.LastUnlockedLevel = items[i].level_id;
				}
				if (onCompleted != null)
					onCompleted();

			},(int errorCode)=>
			{
				if (onFail != null)
					onFail();
			});
		}

		public void SocialRatingLevel(int levelId, Action<List<LevelScore>> onCompleted, Action onFail)
		{
			DebugLog("SocialRatingLevel");
			_appInject.NetworkService.SocialRatingLevel(_userId, levelId, (response)=>
			{
				// A missing list gives onCompleted(null) and stores nothing in the leaderboard.
				if (response.level_progress == null)
				{
					if (onCompleted != null)
						onCompleted(null);
					return;
				}

				FriendProgress[] items = response.level_progress;
				List<LevelScore> resultScores = new List<LevelScore>();
				for (int i = 0; i < items.Length; i++)
				{
					Friend friend = _appInject.FriendModel.GetFriendByUserId(items[i].user_id + string.Empty);
					if (friend == null)
					{
						continue;
					}

					LevelScore score = new LevelScore();
					score.NumberScore = items[i].score;
					score.Friend = friend;
					resultScores.Add(score);

				}
				// Sorted highest score first: scores 300, 500 and 100 end up as 500, 300, 100.
				resultScores.Sort((LevelScore x, LevelScore y) =>
				{
					return y.NumberScore.CompareTo(x.NumberScore);
				});

				// The sorted list is stored under levelId before the callback, so the model
				// already holds it when onCompleted runs.
				_appInject.FriendModel.AddLeaderboard(levelId, resultScores);

				if (onCompleted != null)
					onCompleted(resultScores);

			},(int errorCode)=>
			{
				if (onFail != null)
					onFail();
			});
		}

		/// <summary>
		/// Send Invite friend to the game
		/// </summary>
		/// <param name="lanmezaId"></param>
		public void SocialInvite(string lanmezaId, Action<Friend, Data.Rewards.Reward> onCompleted, Action<int> onFail)
		{
			DebugLog("SocialInvite");
			// The friend is looked up by Lanmeza id; a missing friend fails at once with
			// CantFindUserWithSuchId and no request is sent.
			Friend friend = _appInject.FriendModel.GetFriend(lanmezaId);
			if (friend == null)
			{
				if(onFail!=null)
					onFail(ResponseStatus.CantFindUserWithSuchId);
				return;
			}



			// The invite goes to Lanmeza first, and the server is told only after that succeeds,
			// with the friendship id turned into a string.
			_appInject.LanmezaCommands.SendInviteForUser(lanmezaId, (responseFriend) =>
			{
				_appInject.NetworkService.SocialInvite(_userId, friend.FriendshipId + "", (SocialCommonResponse response)=>
				{
					// Refreshes this friend's counters and cooldowns from the returned friend
					// entries, then the player's resources; the reward passed on may be null.
					SocialFriendsUpdateFriendState(response.timestamp, friend, response.user_friend_model);
					_appInject.PlayerCommands.SetGameResources(response.timestamp,response.user_model);
					if (onCompleted != null)
						onCompleted(friend, FindSocialReward(response));
				}, (int errorCode)=>
				{
					if (onFail != null)
						onFail(errorCode);
				});
			}, (int errorCode) =>
			{
				if(onFail!=null)
					onFail(errorCode);
			});
		}

		public void SocialSendGift(string lanmezaId, Action<Friend, Data.Rewards.Reward> onCompleted, Action<int> onFail)
		{
			DebugLog("SocialInvite");
			Friend friend = _appInject.FriendModel.GetFriend(lanmezaId);
			if (friend == null)
			{
				if(onFail!=null)
					onFail(ResponseStatus.CantFindUserWithSuchId);
				return;
			}

			Debug.Log("Sned Gift For \n"+friend.UserId+"\n"+friend.Id+"\n"+friend.FriendshipId);

			// Same two-step flow as SocialInvite, but the friendship id is sent unconverted and
			// onFail is passed straight through, so it receives the error codes of both steps.
			_appInject.LanmezaCommands.SendGiftForUser(lanmezaId, (responseFriend) =>
			{
				_appInject.NetworkService.SocialGiftSend(_userId, friend.FriendshipId, (SocialCommonResponse response)=>
				{
					SocialFriendsUpdateFriendState(response.timestamp, friend, response.user_friend_model);
					_appInject.PlayerCommands.SetGameResources(response.timestamp,response.user_model);
					if (onCompleted != null)
						onCompleted(friend, FindSocialReward(response));
				}, onFail);
			}, onFail);
		}

		/// <summary>
		/// Builds a reward from the first social_rewards entry only, and returns null when the
		/// reply has none.
		/// </summary>
		private Data.Rewards.Reward FindSocialReward(SocialCommonResponse response)
		{
			Data.Rewards.Reward result = null;
			if (response.social_rewards != null && response.social_rewards.Length > 0)
			{
				SocialReward socialReward = response.social_rewards[0];
				// The static reward is looked up by the server's social_reward_id, while the
				// result takes the entry's own id.
				Data.Rewards.Reward reward = _appInject.RewardModel.GetRewardByID(socialReward.social_reward_id);
				result = new Data.Rewards.Reward();
				result.Id = socialReward.id;
				result.Resource = new VirtualResource();
				VirtualResourceType type = result.Resource.Type = GetResourceType(socialReward);
				if (reward != null)
				{

					// Static texts are reused only when the static reward grants the same resource
					// type; otherwise, or when there is no static reward, default texts for the
					// type are applied. The amount always comes from the server entry.
					if (type == reward.Resource.Type)
					{
						result.Title = reward.Title;
						result.Description = reward.Description;
						result.Tag = reward.Tag;
						result.Resource.Type = type;
						result.Resource.Amount = GetAmountResource(socialReward);
					}
					else
					{
						result.Resource.Type = type;
						result.Resource.Amount = GetAmountResource(socialReward);
						ApplySocialDescriptionByType(result);
					}
				}
				else
				{
					result.Resource.Type = type;
					result.Resource.Amount = GetAmountResource(socialReward);
					ApplySocialDescriptionByType(result);
				}
			}
			return result;
		}

		private void ApplySocialDescriptionByType(Data.Rewards.Reward reward)
		{
			VirtualResourceType type = reward.Resource.Type;
			// Types without a case, such as None, Cash or Moves, leave the title, description and
			// tag untouched.
			switch (type)
			{
				case VirtualResourceType.Lifes:
				reward.Title = "gpr_subtitle";
				reward.Description = "gpr_desc";
				reward.Tag = "purchase_lives";
				break;
				case VirtualResourceType.Coins:
				
				reward.Title = "tl_fc_title";
				reward.Description = "tl_fc_desc";
				reward.Tag = "reward_coins";
				break;
			
				
			case VirtualResourceType.PowerupRemoveOne:
				reward.Title = "rwp_db_subtitle2"; 
				reward.Description = "rwp_db_desc2"; 
				reward.Tag = "reward_powerup_remove_one"; 
			break;
				
			case VirtualResourceType.PowerupRemoveLine:
				reward.Title = "rwp_db_subtitle3";
				reward.Description = "rwp_db_desc3";
				reward.Tag = "reward_powerup_remove_line";
				break;
				
			case VirtualResourceType.PowerupSwapTwo:
				reward.Title = "rwp_db_subtitle4";
				reward.Description = "rwp_db_desc4";
				reward.Tag = "reward_powerup_swap_two";
				break;
				
			case VirtualResourceType.PowerupRemove3Area3x3:
				reward.Title = "rwp_db_subtitle5"; 
				reward.Description = "rwp_db_desc5"; 
				reward.Tag = "reward_powerup_remove_3area3x3";
				break;
				
			case VirtualResourceType.PowerupShuffle:
				reward.Title = "rwp_db_subtitle6"; 
				reward.Description = "rwp_db_desc6"; 
				reward.Tag = "reward_powerup_shuffle";
				break;
				
			}
		}

		private VirtualResourceType GetResourceType(SocialReward reward)
		{
			// Precedence is gold, then life, then power-up count: gold 0 with life 3 gives Lifes
			// even when a power-up count is also present.
			if (reward.gold > 0)
			{
				return VirtualResourceType.Coins;
			}
			if (reward.life > 0)
			{
				return VirtualResourceType.Lifes;
			}

			if (reward.powerup_count > 0)
			{
				return GetResoursePowerUpTypeById(reward.powerup_id);
			}

			return VirtualResourceType.None;
		}

		/// <summary>
		/// Follows the same precedence as GetResourceType, so type and amount come from the same
		/// field; with all three at 0 it returns 0.
		/// </summary>
		private int GetAmountResource(SocialReward reward)
		{
			if (reward.gold > 0)
			{
				return reward.gold;
			}
			if (reward.life > 0)
			{
				return reward.life;
			}

			return reward.powerup_count;
		}

		private void SocialFriendsUpdateFriendState(long timeFromServer, Friend friend, FriendItem[] friends)
		{
			// Applies every entry whose id equals the friend's FriendshipId; entries for other
			// friendships are ignored.
			for (int i = 0; i < friends.Length; i++)
			{
				FriendItem item = friends[i];
				if (item.id == friend.FriendshipId)
				{
					SocialFriendsUpdateFriendState(timeFromServer, friend, item);
				}
			}
		}

		private void SocialFriendsUpdateFriendState(long timeFromServer, Friend friend, FriendItem friendItem)
		{
			// The server time and both friend timestamps go through the same UnixTimeStampConvert,
			// so the differences below compare like values.
			timeFromServer = _appInject.TimeLifeController.UnixTimeStampConvert(timeFromServer);

			friend.GiftCount = friendItem.gift_count;
			friend.GiftTimestamp = _appInject.TimeLifeController.UnixTimeStampConvert(friendItem.gift_timestamp);
			friend.InviteCount = friendItem.invite_count;
			friend.InviteTimestamp = _appInject.TimeLifeController.UnixTimeStampConvert(friendItem.invite_timestamp);

			// The remaining cooldown is SocialGiftTimeStamp minus elapsed: with a cooldown of 3600
			// and 1000 elapsed, GiftTimestampClient becomes the client's current time plus 2600.
			// Once elapsed reaches the cooldown it is 0. The cooldown values are set in
			// SynchonizationServerLanmezaId.
			long elapsed = (timeFromServer - friend.GiftTimestamp);
			if (ConstantStatic.SocialGiftTimeStamp - elapsed > 0)
			{
				friend.GiftTimestampClient = _appInject.TimeLifeController.GetCurrentTime() + (ConstantStatic.SocialGiftTimeStamp - elapsed);
			}
			else
			{
				friend.GiftTimestampClient = 0;
			}

			// The invite cooldown uses the same calculation with SocialInviteTimeStamp and the
			// invite timestamp.
			elapsed = (timeFromServer - friend.InviteTimestamp);
			if (ConstantStatic.SocialInviteTimeStamp - elapsed > 0)
			{
				friend.IntiteTimestampClient = _appInject.TimeLifeController.GetCurrentTime() + (ConstantStatic.SocialInviteTimeStamp - elapsed);
			}
			else
			{
				friend.IntiteTimestampClient = 0;
			}
		}

		/// <summary>
		/// Accept for gift from some friend
		/// </summary>
		/// <param name="socialGiftId"></param>
		/// <param name="onCompleted"></param>
		/// <param name="onFail"></param>
		public void SocialAcceptGift(int socialGiftId, Action<Gift[]> onCompleted, Action<int> onFail)
		{
			DebugLog("SocialAcceptGift");
			// onFail is passed straight through, so it receives the error code.
			_appInject.NetworkService.SocialGiftAccept(_userId, socialGiftId, (SocialCommonResponse response)=>
			{
				_appInject.PlayerCommands.SetGameResources(response.timestamp, response.user_model);
				Gift[] gifts = null;
				// gifts stays null when the reply lists none, and onCompleted then gets null.
				if(response.social_gifts != null && response.social_gifts.Length > 0)
				{
					gifts = new Gift[response.social_gifts.Length];
					for (int i = 0; i < response.social_gifts.Length; i++)
					{
						SocialGift gift = response.social_gifts[i];
						Gift target = new Gift();
						target.Id = gift.id + string.Empty;
						// The sender is looked up by Lanmeza id and may be null if FriendModel
						// does not know them; each gift takes the reward registered for
						// GiftFromFriend.
						target.Friend = _appInject.FriendModel.GetFriend(gift.sender_user_model.lanmeza_id);
						target.Reward = _appInject.RewardModel.GetRewardByActionType(Data.Rewards.RewardForActionType.GiftFromFriend);
						gifts[i] = target;
					}
				}

				if(onCompleted!= null)
					onCompleted(gifts);

			}, onFail);
		}

		public void SocialRewardClaim(int socialRewardId, Action<List<Data.Rewards.Reward>> onCompleted, Action onFail)
		{
			DebugLog("SocialRewardClaim");
			_appInject.NetworkService.SocialRewardClaim(_userId, socialRewardId, (SocialCommonResponse response)=>
			{
				_appInject.PlayerCommands.SetGameResources(response.timestamp, response.user_model);

				// Unlike SocialAcceptGift, the reply's power-ups are applied as well as the
				// resources.
				_appInject.PlayerCommands.SetPowerUpsLite(response.user_powerups);

                List<Data.Rewards.Reward> results = null;
				// results stays null when there are no rewards; server reward ids unknown to
				// RewardModel are left out.
				if (response.social_rewards != null && response.social_rewards.Length > 0)
				{
                    results = new List<Data.Rewards.Reward>();
					for (int i = 0; i < response.social_rewards.Length; i++)
					{
						Data.Rewards.Reward reward = _appInject.RewardModel.GetRewardByID(response.social_rewards[i].social_reward_id);
						if (reward != null)
						{
							results.Add(reward);
						}
					}
				}

				if(onCompleted != null)
					onCompleted(results);
			}, (int errorCode)=>
			{
				if (onFail != null)
					onFail();

			});
		}

		/// <summary>
		/// Return gifts list from _gifts server
		/// </summary>
		/// <param name="onCompleted"></param>
		/// <param name="onFail"></param>
		public void GetSocialGiftList(Action onCompleted, Action onFail)
		{
			_appInject.NetworkService.GetSocialGiftList(_userId, (SocialGiftsResponse response)=>
			{
				// The gifts in the reply are handed to PlayerCommands as they are, with no
				// filtering here.
				_appInject.PlayerCommands.LoadGifts(response.social_gifts);
				if (onCompleted != null)
					onCompleted();

			}, (int errorCode)=>
			{
				// The error is logged only when a failure callback exists.
				if (onFail != null)
				{
					DebugLog("GetSocialGiftList error: "+errorCode);
					onFail();
				}

			});
		}

		public void SocialRatingProgress(Action onComplete)
		{
			// For callers that continue either way: without Lanmeza it completes at once,
			// otherwise it goes through _appInject.ServerCommands with onComplete as both the
			// success and the failure callback.
			if (!_appInject.LanmezaCommands.IsLanmezaConnected())
			{
				onComplete();
				return;
			}
			_appInject.ServerCommands.SocialRatingProgress(onComplete, onComplete);
		}

		public void GetSocialGiftList(Action onComplete)
		{
			// Same pattern for the gift list: it completes at once without Lanmeza and reports the
			// same callback on success or failure.
			if (!_appInject.LanmezaCommands.IsLanmezaConnected())
			{
				onComplete();
				return;
			}
			_appInject.ServerCommands.GetSocialGiftList(onComplete, onComplete);
		}


		public void SetUserName(string name, Action onCompleted, Action onFail)
		{
			DebugLog("SetUserName");
			// onCompleted is passed straight through; Login calls this with null callbacks.
			_appInject.NetworkService.SetUserName(_userId, name, onCompleted, (int erroCode)=>
			{
				if (onFail != null)
					onFail();
			});
		}

		private void ServerRegisterResponseProcessing(RegisterResponse response)
		{
			// The registered id is saved at once, so it survives a restart even if later steps
			// fail.
			_description.UserId = response.user_id;
			SaveDescription();
		}

		public void LevelConsumePowerUp(int levelNumber, PowerUpType type, Action onCompleted, Action onFail)
		{
			// Offline, the power-up is spent locally and the player is saved, and neither callback
			// is invoked.
			if (!NetworkService.IsConnect())
			{
				_appInject.PowerupsCommands.SpendPowerUp(type);
				_appInject.PlayerCommands.SaveLocalPlayer(true);
				return;
			}

			// Online, nothing is spent locally first; the reply's resources and power-ups replace
			// the local values.
			_appInject.NetworkService.LevelConsumePowerUp(_userId, GetPowerUpId(type), levelNumber, (PowerUpDataResponse response)=>
			{
				_appInject.PlayerCommands.SetGameResources(response.timestamp, response.user_model);
				_appInject.PlayerCommands.SetPowerUpsLite(response.user_powerups);
				if (onCompleted != null)
					onCompleted();

			}, (int errorCode)=>
			{
				if (onFail != null)
					onFail();
			});
		}

		public void PurchasePowerUp(PowerUpType type, Action onCompleted, Action onFail)
		{
				// There is no connectivity check here, and it uses the WithSignal power-up setter,
				// unlike LevelConsumePowerUp.
				_appInject.NetworkService.PurchasePowerUp(_userId, GetPowerUpId(type), (PowerUpDataResponse response)=>
				{
					_appInject.PlayerCommands.SetGameResources(response.timestamp, response.user_model);
					_appInject.PlayerCommands.SetPowerUpsLiteWithSignal(response.user_powerups);
					if (onCompleted != null)
						onCompleted();
				}, (int errorCode)=>
				{
					if (onFail != null)
						onFail();
				});
		}

		public void InternalPurchase(VirtualResourceType resourceType, Action onCompleted, Action onFail)
		{
			// Only the resources from the reply are applied; the purchased item is not handled
			// separately here.
			_appInject.NetworkService.InternalPurchase(_userId, resourceType, (InternalPurchaseResponse response) =>
			{
				_appInject.PlayerCommands.SetGameResources(response.timestamp, response.user_model);
				if (onCompleted != null)
					onCompleted();
			}, (int errorCode)=>
			{
				if (onFail != null)
					onFail();
			});
		}

		/// <summary>
		/// Request to server for set new cheat parameter for coins value
		/// </summary>
		/// <param name="coinsAmount"></param>
		/// <param name="onCompleted"></param>
		/// <param name="onFail"></param>
		public void Cheat_SetCoins(int coinsAmount, Action onCompleted, Action<int> onFail)
		{
			_appInject.NetworkService.Cheat_SetCoins(_userId, coinsAmount, (CheatResourceResponse response) =>
			{
				// Every cheat request applies only what its reply returns and passes the error
				// code to onFail.
				_appInject.PlayerCommands.SetGameResources(response.timestamp, response.user_model);
				if (onCompleted != null)
					onCompleted();
			}, (errorCode)=>
			{
				if (onFail != null)
					onFail(errorCode);
			});
		}

		/// <summary>
		/// Request to server for set new cheat parameter for lifes value
		/// </summary>
		/// <param name="lifesAmount"></param>
		/// <param name="onCompleted"></param>
		/// <param name="onFail"></param>
		public void Cheat_SetLifes(int lifesAmount, Action onCompleted, Action<int> onFail)
		{
			_appInject.NetworkService.Cheat_SetLifes(_userId, lifesAmount, (CheatResourceResponse response) =>
			{
				_appInject.PlayerCommands.SetGameResources(response.timestamp, response.user_model);
				if (onCompleted != null)
					onCompleted();
			},(int errorCode)=>
			{
				if (onFail != null)
					onFail(errorCode);
			});
		}

		/// <summary>
		/// Request to server for set new cheat parameter for exp value
		/// </summary>
		/// <param name="socialExp"></param>
		/// <param name="onCompleted"></param>
		/// <param name="onFail"></param>
		public void Cheat_SetSocialStats(int socialExp, int socialLevel, int socialSubLevel, Action onCompleted, Action<int> onFail)
		{
            _appInject.NetworkService.Cheat_SetSocialStats(_userId, socialExp, socialLevel, socialSubLevel, (CheatResourceResponse response) => 
			{
				_appInject.PlayerCommands.SetGameResources(response.timestamp, response.user_model);
				if (onCompleted != null)
					onCompleted();
			},(int errorCode)=>
			{
				if (onFail != null)
					onFail(errorCode);
			});
		}

		/// <summary>
		/// Set new parameter for level progress on server
		/// </summary>
		/// <param name="levels"> level state data for each level</param>
		/// <param name="onCompleted"></param>
		/// <param name="onFail"></param>
		public void Cheat_SetLevelsProgress(LevelItem[] levels, Action onCompleted, Action<int> onFail)
		{
			// The current id is written as a string into each level of the caller's array before
			// sending, so the array changes in place.
			for (int i = 0, cnt =levels.Length; i< cnt; i++)
			{
				levels[i].user_id = _userId.ToString();
			}
			_appInject.NetworkService.Cheat_SetLevelsProgress(_userId, levels, (LevelsProgressResponse response)=>
			{
				// Local level results are deleted before the server's levels, tutorial and
				// power-ups are applied, so no stale local results remain.
				_appInject.SQLGameService.DeleteAllLevelResults();
				//Unlock 1 level for continue game
				_appInject.PlayerModel.CurrentPlayer.LastUnlockedLevel = 1;
				_appInject.PlayerCommands.SetLevelProgress(response.user_levels);

				_appInject.PlayerCommands.SetTutorialProgress(response.user_tutorial);
				_appInject.PlayerCommands.SetPowerUps(response.user_powerups);

				if (onCompleted != null)
					onCompleted();
			}, (int errorCode)=>
			{
				if (onFail != null)
					onFail(errorCode);
			});
		}

		/// <summary>
		/// Set new parameter for powerUps on server
		/// </summary>
		/// <param name="powerUps">powerups amount</param>
		/// <param name="onCompleted"></param>
		/// <param name="onFail"></param>
		public void Cheat_SetPowerups(PowerUp[] powerUps, Action onCompleted, Action<int> onFail)
		{
			UserPowerUpItem[] items = new UserPowerUpItem[powerUps.Length];
			for (int i = 0; i < powerUps.Length; i++)
			{
				// Item ids are positions counted from 1, so three power-ups get ids 1, 2 and 3;
				// powerup_id comes from GetPowerUpId, so an unknown type sends 0.
				items[i] = new UserPowerUpItem(){ id = i + 1, powerup_id = GetPowerUpId(powerUps[i].Type), count = powerUps[i].Amount, user_id = _userId};
			}

			_appInject.NetworkService.Cheat_SetPowerups(_userId, items, (PowerUpDataResponse response) =>
			{
				_appInject.PlayerCommands.SetPowerUpsLiteWithSignal(response.user_powerups);
				if (onCompleted != null)
					onCompleted();
			},(int errorCode)=>
			{
				if (onFail != null)
					onFail(errorCode);
			});
		}

		/// <summary>
		/// Call to server fir request of set default parameter on user
		/// </summary>
		/// <param name="onCompleted"></param>
		/// <param name="onFail"></param>
		public void Cheat_ResetProgress(Action onCompleted, Action<int> onFail)
		{
			_appInject.NetworkService.Cheat_ResetProgress(_userId, (ResetProgressResponse response) =>
			{
				// Local progress is cleared first, then the level, tutorial, resource and power-up
				// parts of the returned gamestate are applied in turn.
				_appInject.PlayerCommands.ResetAllPlayerProgress();
				_appInject.PlayerModel.CurrentPlayer.LastUnlockedLevel = 1;
				_appInject.PlayerCommands.SetLevelProgress(response.gamestate.user_level);
				_appInject.PlayerCommands.SetTutorialProgress(response.gamestate.user_tutorial);
				_appInject.PlayerCommands.SetGameResources(response.timestamp, response.gamestate.user_model);
				_appInject.PlayerCommands.SetPowerUps(response.gamestate.user_powerup);
				if (onCompleted != null)
					onCompleted();
			},(int errorCode)=>
			{
				if (onFail != null)
					onFail(errorCode);
			});
		}

		public void GetCountryCode(Action onCompleted, Action onFail)
		{
			// Uses the id current when the request is made; Register calls this only after storing
			// the new id.
			_appInject.NetworkService.GetCountryCode(_userId, (GeoResponse response) =>
			{
				_appInject.PlayerModel.CurrentPlayer.CountryCode = response.country_code;
				if (onCompleted != null) onCompleted();
			},(int errorCode)=>
			{
				if (onFail != null) onFail();
			});
		}

		public void LevelWinRecords(Level level, Action<LevelItem[]> onCompleted, Action<int> onFail)
		{
			// The three record methods differ only in the completion-state constant they pass to
			// SendLevelRecord.
			SendLevelRecord(ConstantStatic.LevelCompletionStatGoalReached, level, onCompleted, onFail);
		}

		public void LevelLoseRecords(Level level, Action<LevelItem[]> onCompleted, Action<int> onFail)
		{
			SendLevelRecord(ConstantStatic.LevelCompletionStateNoMoreMoves, level, onCompleted, onFail);
		}

		public void LevelLeavedRecords(Level level, Action<LevelItem[]> onCompleted, Action<int> onFail)
		{
			SendLevelRecord(ConstantStatic.LevelCompletionStateLevelLeaved, level, onCompleted, onFail);
		}


		public void SendLevelRecord(int state, Level level, Action<LevelItem[]> onCompleted, Action<int> onFail)
		{
			LevelArgs levelArgs = new LevelArgs();
			levelArgs.CompletionState = state;
			levelArgs.UserId = _userId;
			levelArgs.Levelid = level.Number;

			// Stars and score are sent only when the level has a result; otherwise they keep the
			// LevelArgs defaults.
			if (level.Result != null)
			{
				levelArgs.Stars = level.AmountStars;
				levelArgs.Score = level.Scores;
			}

			// Before the record is sent, each pending player reward other than
			// CompletedHardTutorial is claimed through TutorialReceiveReward with no callbacks and
			// without waiting; each claim removes its reward from PlayerRewardsList when it
			// succeeds.
			List<Data.Rewards.Reward> rewards = _appInject.RewardModel.PlayerRewardsList;
			if (rewards.Count > 0)
			{
				for (int i = 0; i < rewards.Count; i++)
				{
					if (rewards[i].RewardForAction != Data.Rewards.RewardForActionType.CompletedHardTutorial)
					{
						TutorialReceiveReward(rewards[i].Id, null, null);
					}
				}
			}

			_appInject.NetworkService.LevelRecord(levelArgs,(LevelRecordResponse response)=>
			{
				// The reply updates resources, and onCompleted receives the returned level items.
				_appInject.PlayerCommands.SetGameResources(response.timestamp, response.user_model);
				if(onCompleted != null)
					onCompleted(response.user_level);
			}, (int errorCode)=>
			{
				if (onFail != null)
					onFail(errorCode);
			});
		}


		public void TutorialCompletedRecord(Data.Tutorial.TutorialLevel tutorial, Action onCompleted, Action onFail)
		{
			// A null tutorial fails at once and nothing is sent.
			if (tutorial == null)
			{
				if(onFail!=null)
					onFail();
				return;
			}

			TutorialArgs tutorialArgs = new TutorialArgs();
			tutorialArgs.UserId = _userId;
			tutorialArgs.TutorialId = tutorial.Id;
			tutorialArgs.CompletionState = ConstantStatic.TutorialCompletionStateCompleted;
			// Power-up tutorials also send the power-up id and, as the count,
			// GetDiffAmountWithMax; the cast relies on the Powerup type matching that subclass.
			if (tutorial.Type == Data.Tutorial.TutorialLevelType.Powerup)
			{
				Data.Tutorial.TutorialPowerupLevel powerup = (Data.Tutorial.TutorialPowerupLevel)tutorial;
				tutorialArgs.PowerUpId = GetPowerUpId(powerup.PowerUpType);
				tutorialArgs.PowerUpCount = _appInject.PowerUpModel.GetDiffAmountWithMax(powerup.PowerUpType);
			}

			_appInject.NetworkService.TutorialRecord(tutorialArgs,
				(TutorialResponse response) =>
				{
					List<Data.Rewards.Reward> playerRewards = null;
					// With no reward array in the reply, the method completes at once.
					if (response.user_tutorial_rewards != null)
					{
						playerRewards = new List<Data.Rewards.Reward>();
						for (int i = 0; i < response.user_tutorial_rewards.Length; i++)
						{
							TutorialReward tutorialReward = response.user_tutorial_rewards[i];
							Data.Tutorial.TutorialLevel currentTutorial =
								_appInject.TutorialModel.GetTutorialById(tutorialReward.tutorial_id);
							// A tutorial id unknown to the model gives no reward. The static reward
							// is also given the server id.
							Data.Rewards.Reward reward = currentTutorial?.Reward;
							if (reward != null)
							{
								reward.Id = tutorialReward.id;

								// A separate copy goes into PlayerRewardsList, where
								// SendLevelRecord and TutorialReceiveReward look for it, while
								// playerRewards holds the static reward object itself.
								Data.Rewards.Reward playerReward = new Data.Rewards.Reward();
								playerReward.Id = reward.Id;
								playerReward.Resource = new VirtualResource();
								playerReward.Resource.Type = reward.Resource.Type;
								playerReward.Resource.Amount = reward.Resource.Amount;
								playerReward.Tag = reward.Tag;
								playerReward.RewardForAction = reward.RewardForAction;
								playerReward.Title = reward.Title;
								playerReward.Description = reward.Description;

								playerRewards.Add(currentTutorial.Reward);
								_appInject.RewardModel.PlayerRewardsList.Add(playerReward);
							}
						}

						// If the server sent rewards but none matched a known tutorial, the first
						// one is claimed at once and completion waits for that claim.
						if (playerRewards.Count == 0 && response.user_tutorial_rewards.Length > 0)
						{
							TutorialReceiveReward(response.user_tutorial_rewards[0].id, () =>
							{
								if (onCompleted != null)
								{
									onCompleted();
								}
							}, onFail);
							return;
						}
					}

					if(onCompleted != null)
						onCompleted();

				},
				(errorCode) =>
				{
					if (onFail != null)
						onFail();
				});
		}

		public void TutorialReceiveReward(int rewardId, Action onCompleted, Action onFail)
		{
			_appInject.NetworkService.TutorialReward(_userId, rewardId,
				(TutorialResponse response) =>
				{
					// The pending reward with this id, if there is one, is removed before the
					// reply's resources and power-ups are applied.
					Data.Rewards.Reward playerReward = _appInject.RewardModel.GetPlayerRewardById(rewardId);
					if (playerReward != null)
					{
						_appInject.RewardModel.RemovePlayerReward(playerReward);
					}
					_appInject.PlayerCommands.SetGameResources(response.timestamp, response.user_model);
					_appInject.PlayerCommands.SetPowerUps(response.user_powerup);
					if (onCompleted != null)
						onCompleted();
				},
				(errorCode) =>
				{
					if (onFail != null)
						onFail();
				});
		}


		public void PingServer(Action<long> onCompleted, Action<int> onFail)
		{
			// An unregistered id of 0 is sent as -1.
			int userId = _userId == 0 ? -1 : _userId;
			_appInject.NetworkService.Ping(userId, onCompleted, (int errorCode) =>
			{
				if (onFail != null)
					onFail(errorCode);
			});
		}

		#endregion

		public int GetPowerUpId(PowerUpType powerUp)
		{
			// Maps to the PowerUpConsts ids; any type without a case, including None, gives 0.
			switch (powerUp)
			{
				case PowerUpType.RemoveOne:
					return PowerUpConsts.RemoveOne;
				case PowerUpType.RemoveLine:
					return PowerUpConsts.RemoveLine;
				case PowerUpType.SwapTwo:
					return PowerUpConsts.SwapTwo;
				case PowerUpType.Remove3Area3x3:
					return PowerUpConsts.Remove3Area3x3;
				case PowerUpType.Shuffle:
					return PowerUpConsts.Shuffle;
			}
			return 0;
		}

		public VirtualResourceType GetResoursePowerUpTypeById(int id)
		{
			// Reverse of GetPowerupIdByResoursePowerUpType; any id that is not a PowerUpConsts
			// value gives None.
			if (PowerUpConsts.RemoveOne == id)
			{
				return VirtualResourceType.PowerupRemoveOne;
			}
			if (PowerUpConsts.RemoveLine == id)
			{
				return VirtualResourceType.PowerupRemoveLine;
			}
			if (PowerUpConsts.SwapTwo == id)
			{
				return VirtualResourceType.PowerupSwapTwo;
			}
			if (PowerUpConsts.Remove3Area3x3 == id)
			{
				return VirtualResourceType.PowerupRemove3Area3x3;
			}
			if (PowerUpConsts.Shuffle == id)
			{
				return VirtualResourceType.PowerupShuffle;
			}

			return VirtualResourceType.None;
		}

		public int GetPowerupIdByResoursePowerUpType(VirtualResourceType type)
		{
			// Only the five power-up resource types map to an id; every other type gives 0.
			switch (type)
			{
				case VirtualResourceType.PowerupRemoveOne:
					return PowerUpConsts.RemoveOne;
				case VirtualResourceType.PowerupRemoveLine:
					return PowerUpConsts.RemoveLine;
				case VirtualResourceType.PowerupSwapTwo:
					return PowerUpConsts.SwapTwo;
				case VirtualResourceType.PowerupRemove3Area3x3:
					return PowerUpConsts.Remove3Area3x3;
				case VirtualResourceType.PowerupShuffle:
					return PowerUpConsts.Shuffle;
			}
			return 0;
		}

		public PowerUpType GetPowerUpTypeById(int id)
		{
			// Reverse of GetPowerUpId; an unknown id gives PowerUpType.None.
			if (PowerUpConsts.RemoveOne == id)
			{
				return PowerUpType.RemoveOne;
			}
			if (PowerUpConsts.RemoveLine == id)
			{
				return PowerUpType.RemoveLine;
			}
			if (PowerUpConsts.SwapTwo == id)
			{
				return PowerUpType.SwapTwo;
			}
			if (PowerUpConsts.Remove3Area3x3 == id)
			{
				return PowerUpType.Remove3Area3x3;
			}
			if (PowerUpConsts.Shuffle == id)
			{
				return PowerUpType.Shuffle;
			}

			return PowerUpType.None;
		}

	

		#region PRIVATE

		private string[] SynchonizationServerLanmezaId(long timeFromServer, FriendItem[] friends)
		{
			timeFromServer = _appInject.TimeLifeController.UnixTimeStampConvert(timeFromServer);
			// The cooldown lengths are recomputed here from the static cooldown settings with
			// GetLongTime; SocialFriendsUpdateFriendState reads these values and so relies on this
			// having run.
			ConstantStatic.SocialGiftTimeStamp = _appInject.TimeLifeController.GetLongTime(ConstantStatic.SocialGiftCooldown);
			ConstantStatic.SocialInviteTimeStamp = _appInject.TimeLifeController.GetLongTime(ConstantStatic.SocialInviteCooldown);

			// With a null friend list nothing is updated, but the list of ids without a server id
			// is still returned.
			if (friends != null)
			{
				for (int i = 0; i < friends.Length; i++)
				{
					
					// Entries for Lanmeza ids that FriendModel does not know are skipped; the
					// friend's server user id is stored as a string.
					Friend friendUser = _appInject.FriendModel.GetFriend(friends[i].friend_lanmeza_id);
					if (friendUser == null)
					{
						continue;
					}

					friendUser.FriendshipId = friends[i].id;
					friendUser.UserId = friends[i].friend_user_id+"";
					friendUser.GiftCount = friends[i].gift_count;
					friendUser.GiftTimestamp = _appInject.TimeLifeController.UnixTimeStampConvert(friends[i].gift_timestamp);
					friendUser.InviteCount = friends[i].invite_count;
					friendUser.InviteTimestamp = _appInject.TimeLifeController.UnixTimeStampConvert(friends[i].invite_timestamp);

					// Same cooldown calculation as SocialFriendsUpdateFriendState: a remaining
					// time greater than 0 gives a client-time deadline, otherwise 0.
					long elapsed = (timeFromServer - friendUser.GiftTimestamp);
					if (ConstantStatic.SocialGiftTimeStamp - elapsed > 0)
					{
						friendUser.GiftTimestampClient = _appInject.TimeLifeController.GetCurrentTime() + (ConstantStatic.SocialGiftTimeStamp - elapsed);
					}
					else
					{
						friendUser.GiftTimestampClient = 0;
					}

					elapsed = (timeFromServer - friendUser.InviteTimestamp);
					if (ConstantStatic.SocialInviteTimeStamp - elapsed > 0)
					{
						friendUser.IntiteTimestampClient = _appInject.TimeLifeController.GetCurrentTime() + (ConstantStatic.SocialInviteTimeStamp - elapsed);
					}
					else
					{
						friendUser.IntiteTimestampClient = 0;
					}
				}
			}

			// Returns the friends FriendModel still lists without a server id; Login passes these
			// to RegisterSocialFriends.
			return _appInject.FriendModel.GetFriendsIdWithouServerId();
		}

		#endregion

		#region CHECK TIME WAIT
		public void StartTimeWait()
		{
			// Restarts the countdown from MaxTimeForCheckState and arms it, even if it is already
			// running.
			_timeForCheckState = MaxTimeForCheckState;
			_checkState = true;
		}

		public void UpdateTimeWait(float delta)
		{
			if (_checkState)
			{
				// While paused, the countdown neither ticks nor fires.
				if (_pauseCheckState)
				{
					return;
				}

				// The check runs before the subtraction, so the callback comes one update after
				// the time reaches 0 or less: with a delta of 0.4, three updates leave -0.2 and
				// the fourth fires. It fires only once, because _checkState is cleared.
				if(_timeForCheckState <= 0)
				{
					DebugLog("Send Callback");
					_checkState = false;
					if (CallbackWaitOut != null)
					{
						CallbackWaitOut();
					}

				}
				_timeForCheckState -= delta;
			}
		}

		public void StopTimeWait()
		{
			DebugLog("Stop timer wait");
			// Disarms the countdown without invoking CallbackWaitOut; the remaining time is kept
			// until StartTimeWait resets it.
			_checkState = false;
		}
		#endregion
	}
}
