/*
 * Moves the current player's state between the in-memory models, the local SQLite row and server
 * game-state payloads, and grants resources and power-ups. SaveLocalPlayer copies the in-memory
 * player, plus the power-up dictionary as JSON, into a new row object and writes it.
 * LoadLocalPlayer reads that row back, restores lives and timers, and then saves again.
 * SetGameProgress applies a server GameState in a fixed order: tutorials, levels, resources,
 * power-ups, gifts and rewards, and then claims pending tutorial and social rewards. Many setters
 * end with SaveLocalPlayer so that the stored row follows each in-memory change.
 */
namespace Modules.App.Controller.Commands {
	using System;
	using System.Collections.Generic;
	using Common.Utils;
	using Modules.App.Controller.Commands.Base;
	using Modules.App.Data.Levels;
	using Modules.App.Data.Gifts;
	using Modules.App.Data.Powerups;
	using Modules.App.Data.Rewards;
	using Modules.App.Data.Tutorial;
	using Modules.App.Data.Users;
	using Modules.App.Services.Network;
	using Modules.App.Services.Network.Data;
	using Modules.App.Services.SQLite.Wrap;
	using Newtonsoft.Json;

	/// <summary>
	/// Every member works on shared models and services reached through _appInject from
	/// CommandsBase, so calls here change state that other commands see.
	/// </summary>
	public class PlayerCommands : CommandsBase
	{
		#region Local Player
		/// <summary>
		/// Builds a fresh SqlPlayer from the current player and writes it with UpdatePlayer. With
		/// saveToken false, the in-memory token is still written, but only when the stored row
		/// already has a non-empty token; otherwise the row's token is left unassigned.
		/// </summary>
		public void SaveLocalPlayer(bool saveToken = true)
		{
			var player = _appInject.PlayerModel.CurrentPlayer;
			// A player with no UserId gets a new GUID string. The same GUID fills Hash only if
			// Hash is also empty, so an existing Hash survives.
			if (string.IsNullOrEmpty(player.UserId))
			{
				var szGuid = Guid.NewGuid().ToString();
				player.UserId = szGuid;

				if (string.IsNullOrEmpty(player.Hash))
				{
					player.Hash = szGuid;
				}
			}

			var playerWrap = new SqlPlayer();
			playerWrap.coins = player.Coins;
			playerWrap.lives = player.Lifes;
			playerWrap.socialLevel = player.SocialLevel;
			playerWrap.socialPoints = player.SocialPoints;
			playerWrap.numberConnectLanmeza = player.NumberConnectLanmeza;
			playerWrap.numberConnectGuest = player.NumberConnectGuest;
			playerWrap.timeToFullLifes = player.TimeToFullLifes;
			playerWrap.timeToFullLifesServer = player.TimeToFullLifesServer;
			// The whole PowerUpType-to-PowerUp dictionary is kept as one JSON string, and
			// LoadLocalPlayer deserializes it back into the same type.
			playerWrap.powerUps = JsonConvert.SerializeObject(_appInject.PowerUpModel.PowerUps);
			playerWrap.hasHookLife = player.HasHookLife;
			playerWrap.lastUnlockLevel = player.LastUnlockedLevel;
			playerWrap.isFreeCoinsShowed = player.IsFreeCoinsShowed;
			playerWrap.askedTypeSession = player.IsAskedTypeSession;

			if (saveToken)
			{
				playerWrap.token = player.Token;
			}
			else
			{
				var currrentPlayerFromDB = _appInject.SQLGameService.GetPlayer();
				if (currrentPlayerFromDB != null && !string.IsNullOrEmpty(currrentPlayerFromDB.token))
				{
					playerWrap.token = player.Token;
				}
			}

			playerWrap.name = player.Name;
			playerWrap.userId = player.UserId;
			playerWrap.messageSeq = player.MessageSeq;
			playerWrap.isRateUs = player.IsRateUs;
			playerWrap.isCancleRateUs = player.IsCancleRateUs;
			playerWrap.previousRateusShowingDate = player.PreviousRatusShowingDate;
			playerWrap.numberInApps = player.numberInApps;
			playerWrap.countryCode = player.CountryCode;
			playerWrap.loginGuestCount = player.LoginGuestCount;
			playerWrap.loginLanmezaCount = player.LoginLanmezaCount;
			playerWrap.hash = player.Hash;
			playerWrap.originalId = player.OriginalId;
			_appInject.SQLGameService.UpdatePlayer(playerWrap);
		}

		/// <summary>
		/// Checks only the in-memory token. HasSqlLanmezaToken checks the stored row, and the two
		/// can differ until SaveLocalPlayer or LoadLocalPlayer runs.
		/// </summary>
		public bool HasLocalLanmezaToken()
		{
			var player = _appInject.PlayerModel.CurrentPlayer;
			return !string.IsNullOrEmpty(player.Token);
		}

		/// <summary>
		/// Returns false both when no row is stored and when the stored token is null or empty.
		/// </summary>
		public bool HasSqlLanmezaToken()
		{
			var playerSql = _appInject.SQLGameService.GetPlayer();
			if (playerSql == null)
			{
				return false;
			}

			return !string.IsNullOrEmpty(playerSql.token);
		}

		/// <summary>
		/// Check test/alpha devices.
		/// </summary>
		public void CheckTestDevice()
		{
			// The flag is set on the in-memory player only, because SaveLocalPlayer does not copy
			// isTester into the row.
			bool isTester = _appInject.StaticModel.IsAdminDevice(UnityEngine.SystemInfo.deviceUniqueIdentifier);
			_appInject.PlayerModel.CurrentPlayer.isTester = isTester;
		}

		/// <summary>
		/// Restores the in-memory player from the stored row. With no row, it only refreshes
		/// power-up maximums and saves, which creates the row with a generated UserId. Otherwise it
		/// copies every field, restores power-ups, hands the token to the service, recomputes lives
		/// from timeFromServer, marks the last unlocked level as current, and saves again.
		/// </summary>
		public void LoadLocalPlayer(long timeFromServer = 0)
		{
			var player = _appInject.SQLGameService.GetPlayer();
			Player currentPlayer = _appInject.PlayerModel.CurrentPlayer;
			// The default avatar is set before the row check, so a player with no stored row still
			// gets one.
			if (currentPlayer.Avatar == null)
			{
				currentPlayer.Avatar = _appInject.LanmezaCommands.GetDefaultAvatar(false);
			}

			if (player == null)
			{
				UpdatePowerUpsMaxAmount();
				SaveLocalPlayer(true);
				return;
			}

			currentPlayer.Coins = player.coins;
			currentPlayer.Lifes = player.lives;
			currentPlayer.SocialLevel = player.socialLevel;
			currentPlayer.SocialPoints = player.socialPoints;
			currentPlayer.NumberConnectLanmeza = player.numberConnectLanmeza;
			currentPlayer.NumberConnectGuest = player.numberConnectGuest;
			currentPlayer.TimeToFullLifes = player.timeToFullLifes;
			currentPlayer.TimeToFullLifesServer = player.timeToFullLifesServer;
			currentPlayer.LastUnlockedLevel = player.lastUnlockLevel;
			currentPlayer.HasHookLife = player.hasHookLife;
			currentPlayer.IsFreeCoinsShowed = player.isFreeCoinsShowed;
			currentPlayer.IsAskedTypeSession = player.askedTypeSession;
			currentPlayer.Token = player.token;
			currentPlayer.Name = player.name;
			currentPlayer.UserId = player.userId;
			currentPlayer.MessageSeq = player.messageSeq;
			currentPlayer.IsRateUs = player.isRateUs;
			currentPlayer.IsCancleRateUs = player.isCancleRateUs;
			currentPlayer.PreviousRatusShowingDate = player.previousRateusShowingDate;
			currentPlayer.numberInApps = player.numberInApps;
			currentPlayer.CountryCode = player.countryCode;
			currentPlayer.LoginGuestCount = player.loginGuestCount;
			currentPlayer.LoginLanmezaCount = player.loginLanmezaCount;
			currentPlayer.Hash = player.hash;
			currentPlayer.OriginalId = player.originalId;

			// A null JSON column keeps the model's existing power-up dictionary.
			if (player.powerUps != null)
			{
				_appInject.PowerUpModel.PowerUps = JsonConvert.DeserializeObject<Dictionary<PowerUpType, PowerUp>>(player.powerUps);
			}

			_appInject.LanmezaService.AccessToken = currentPlayer.Token;
			// Runs before the hook-life and life-timer steps below, using the same timeFromServer.
			_appInject.TimeLifeController.UpdateTimeProgressAndLifes(timeFromServer);
			var level = _appInject.LevelModel.GetLevel(currentPlayer.LastUnlockedLevel);
			if (level != null)
			{
				_appInject.LevelModel.GetLevel(currentPlayer.LastUnlockedLevel).IsCurrent = true;
			}

			// When HasHookLife was saved, one life is taken through TakeLife(false) and
			// RemoveLifes(1, timeFromServer) before the timer check.
			if (currentPlayer.HasHookLife)
			{
				_appInject.ClientService.TakeLife(false);
				_appInject.ClientService.RemoveLifes(1, timeFromServer);
			}

			// The refill timer is computed, broadcast and started only when the life count is not
			// 5. At exactly 5, no timer starts.
			if (currentPlayer.Lifes != 5)
			{
				DateTime dateOfAdd = _appInject.ClientService.UpdateTimerProgress(timeFromServer);
				_appInject.ClientService.DispatchEventUpdateTimeOfLife(dateOfAdd);
				_appInject.ClientService.StartTimerOfLife(dateOfAdd);
			}

			// Runs after deserialization, so MaxAmount comes from static data rather than from the
			// stored JSON.
			UpdatePowerUpsMaxAmount();
			SaveLocalPlayer(true);
		}

		/// <summary>
		/// Returns a separate Player built from the stored row and leaves PlayerModel untouched.
		/// With no row, it returns a new default Player. Unlike LoadLocalPlayer, it also copies
		/// isTester.
		/// </summary>
		public Player GetPlayerFromDB()
		{
			var playerSql = _appInject.SQLGameService.GetPlayer();
			var player = new Player();
			if (playerSql == null)
			{
				return player;
			}

			player.Coins = playerSql.coins;
			player.Lifes = playerSql.lives;
			player.SocialLevel = playerSql.socialLevel;
			player.SocialPoints = playerSql.socialPoints;
			player.NumberConnectLanmeza = playerSql.numberConnectLanmeza;
			player.NumberConnectGuest = playerSql.numberConnectGuest;
			player.TimeToFullLifes = playerSql.timeToFullLifes;
			player.TimeToFullLifesServer = playerSql.timeToFullLifesServer;
			player.LastUnlockedLevel = playerSql.lastUnlockLevel;
			player.HasHookLife = playerSql.hasHookLife;
			player.IsFreeCoinsShowed = playerSql.isFreeCoinsShowed;
			player.IsAskedTypeSession = playerSql.askedTypeSession;
			player.Token = playerSql.token;
			player.Name = playerSql.name;
			player.UserId = playerSql.userId;
			player.MessageSeq = playerSql.messageSeq;
			player.IsRateUs = playerSql.isRateUs;
			player.IsCancleRateUs = playerSql.isCancleRateUs;
			player.PreviousRatusShowingDate = playerSql.previousRateusShowingDate;
			player.numberInApps = playerSql.numberInApps;
			player.CountryCode = playerSql.countryCode;
			player.LoginGuestCount = playerSql.loginGuestCount;
			player.LoginLanmezaCount = playerSql.loginLanmezaCount;
			player.isTester = playerSql.isTester;
			player.Hash = playerSql.hash;
			player.OriginalId = playerSql.originalId;
			return player;
		}

		/// <summary>
		/// Clears stored data through ResetData and reloads descriptions. In-memory models are left
		/// as they are, unlike in ResetAllGameData.
		/// </summary>
		public void ResetAllPlayerProgress()
		{
			_appInject.SQLGameService.ResetData();
			_appInject.ServerCommands.LoadDescription();
		}

		/// <summary>
		/// Wipes the whole database and reloads descriptions, then clears in memory the level
		/// progress, power-up amounts and allowed flags, gifts, rewards and friends. The player row
		/// is not saved here.
		/// </summary>
		public void ResetAllGameData()
		{
			_appInject.SQLGameService.ResetAllDataBase();
			_appInject.ServerCommands.LoadDescription();
			_appInject.LevelModel.ResetProgress();

			ResetPowerUps();

			// Reset gifts, rewards, friends
			_appInject.GiftsModel.IncomingGifts = new List<Gift>();
			_appInject.RewardModel.PlayerRewardsList = new List<Reward>();
			_appInject.FriendModel.Friends = new Dictionary<string, Friend>();
		}

		/// <summary>
		/// LoadRewards appends social rewards before CheckTutorialReward appends tutorial ones, so
		/// the list holds them in that order. SetLevelProgress and SetPowerUps each save the whole
		/// player along the way.
		/// </summary>
		public void SetGameProgress(long timeFromServer, GameState gameState)
		{
			SetTutorialProgress(gameState.user_tutorial);
			SetLevelProgress(gameState.user_level);
			SetGameResources(timeFromServer, gameState.user_model);
			SetPowerUps(gameState.user_powerup);
			LoadGifts(gameState.social_gifts);
			LoadRewards(gameState.social_rewards);
			CheckTutorialReward(gameState.user_tutorial_rewards);
			CheckSocialReward(gameState.social_rewards);
		}

		public void LoadGifts(SocialGift[] socialGifts)
		{
			var newGifts = new List<Gift>();
			// The model gets the new list before the null check, so a null or empty array clears
			// all incoming gifts. Later Add and Sort calls fill that same list in place.
			_appInject.GiftsModel.IncomingGifts = newGifts;
			if (socialGifts == null || socialGifts.Length == 0)
			{
				return;
			}

			for (int index = 0; index < socialGifts.Length; index++)
			{
				var socialGift = socialGifts[index];
				var gift = new Gift();
				// Appending string.Empty turns the id into its string form.
				gift.Id = socialGift.id + string.Empty;
				gift.Reward = _appInject.RewardModel.GetRewardByActionType(RewardForActionType.GiftFromFriend);
				gift.Friend = _appInject.FriendModel.GetFriend(socialGift.sender_user_model.lanmeza_id);
				// A sender not found among friends is shown as one shared anonymous friend stored
				// under the empty id. It is created and added once, then reused by later gifts.
				if (gift.Friend == null)
				{
					Friend anonymousFriend = _appInject.FriendModel.GetFriend(string.Empty);
					if (anonymousFriend == null)
					{
						anonymousFriend = new Friend();
						anonymousFriend.Id = string.Empty;
						anonymousFriend.Name = "Lanmeza player";
						anonymousFriend.IsSilhouette = true;
						anonymousFriend.IsAnonymous = true;
						anonymousFriend.Avatar = _appInject.LanmezaCommands.GetDefaultAvatar(true);
						_appInject.FriendModel.AddFriend(anonymousFriend);
					}

					gift.Friend = anonymousFriend;
				}

				newGifts.Add(gift);
			}

			// Orders gifts by sender name using string CompareTo, which is culture-sensitive.
			// Gifts from unknown senders group together under the shared anonymous name.
			newGifts.Sort((Gift x, Gift y) => x.Friend.Name.CompareTo(y.Friend.Name));
		}

		/// <summary>
		/// For each reward whose tutorial is known: if the tutorial has a Reward, that object takes
		/// the server reward id and is added to the player's list; otherwise the id goes straight
		/// to TutorialReceiveReward with no callbacks. Unknown tutorial ids are skipped.
		/// </summary>
		private void CheckTutorialReward(TutorialReward[] tutorialRewards)
		{
			if (tutorialRewards != null)
			{
				for (int index = 0; index < tutorialRewards.Length; index++)
				{
					var rewardT = tutorialRewards[index];
					TutorialLevel tutorial = _appInject.TutorialModel.GetTutorialById(rewardT.tutorial_id);
					if (tutorial == null)
					{
						continue;
					}

					if (tutorial.Reward != null)
					{
						tutorial.Reward.Id = rewardT.id;
						_appInject.RewardModel.PlayerRewardsList.Add(tutorial.Reward);
					}
					else
					{
						_appInject.ServerCommands.TutorialReceiveReward(rewardT.id, null, null);
					}
				}
			}
		}

		/// <summary>
		/// Claims every social reward on the server with no callbacks, after LoadRewards has
		/// already added them locally.
		/// </summary>
		private void CheckSocialReward(SocialReward[] socialRewards)
		{
			if (socialRewards != null && socialRewards.Length > 0)
			{
				for (int index = 0; index < socialRewards.Length; index++)
				{
					var socialReward = socialRewards[index];
					_appInject.ServerCommands.SocialRewardClaim(socialReward.id, null, null);
				}
			}
		}

		/// <summary>
		/// Appends to the existing list rather than replacing it, adding whatever GetRewardByID
		/// returns for each id.
		/// </summary>
		public void LoadRewards(SocialReward[] socialRewards)
		{
			if (socialRewards == null || socialRewards.Length == 0)
			{
				return;
			}

			List<Reward> playerRewardsList = _appInject.RewardModel.PlayerRewardsList;
			for (int index = 0; index < socialRewards.Length; index++)
			{
				Reward reward = _appInject.RewardModel.GetRewardByID(socialRewards[index].social_reward_id);
				playerRewardsList.Add(reward);
			}
		}

		/// <summary>
		/// Copies gold, lives and login counters from the server model, recomputes lives from the
		/// server time and lives_timestamp, starts the life timer unless lives equal 5, then
		/// broadcasts the count and sets social data. Nothing here saves the player row.
		/// </summary>
		public void SetGameResources(long timeFromServer, UserModel userModel)
		{
			// Coins
			_appInject.CoinsCommands.SetConins(userModel.gold);

			// Lifes
			Player player = _appInject.PlayerModel.CurrentPlayer;
			player.Lifes = userModel.lives;
			player.numberInApps = userModel.inapps_count;
			player.LoginGuestCount = userModel.login_guest_count;
			player.LoginLanmezaCount = userModel.login_lanmeza_count;

			DebugUtils.Log($"Player Statistics: NumberInApps = {player.numberInApps}, LoginGuestCount = {player.LoginGuestCount}, LoginLanmezaCount = {player.LoginLanmezaCount}", DebugGroup.Other);
			_appInject.TimeLifeController.UpdateLifesByTimeServer(timeFromServer, userModel.lives_timestamp, userModel.lives);

			if (player.Lifes != 5)
			{
				_appInject.ClientService.StartTimerOfLife(timeFromServer);
			}

			_appInject.PlayerLifesChangedSignal.Dispatch(player.Lifes);

			// Social Level
			_appInject.SocialCommands.SetSocialData(userModel.social_level, userModel.social_exp);
		}

		/// <summary>
		/// Replaces amounts only. Every known type is zeroed, then each server item sets its count,
		/// so a type missing from the array ends at zero and a type listed twice keeps its last
		/// count. Allowed flags are untouched, and nothing is saved or signalled.
		/// </summary>
		public void SetPowerUpsLite(UserPowerUpItem[] powerUps)
		{
			if (powerUps == null)
			{
				return;
			}

			// set all power ups amount to zero for setting new values
			foreach (KeyValuePair<PowerUpType, PowerUp> item in _appInject.PowerUpModel.PowerUps)
			{
				_appInject.PowerUpModel.SetAmountPowerUp(item.Key, 0);
			}

			// Set new values
			for (int index = 0; index < powerUps.Length; index++)
			{
				PowerUpType powerUpType = _appInject.ServerCommands.GetPowerUpTypeById(powerUps[index].powerup_id);
				_appInject.PowerUpModel.SetAmountPowerUp(powerUpType, powerUps[index].count);
			}
		}

		/// <summary>
		/// Works like SetPowerUpsLite but signals each listed type with its new count. Types zeroed
		/// because the array omits them get no signal.
		/// </summary>
		public void SetPowerUpsLiteWithSignal(UserPowerUpItem[] powerUps)
		{
			if (powerUps == null)
			{
				return;
			}

			// set all power ups amount to zero for setting new values
			foreach (KeyValuePair<PowerUpType, PowerUp> item in _appInject.PowerUpModel.PowerUps)
			{
				_appInject.PowerUpModel.SetAmountPowerUp(item.Key, 0);
			}

			// Set new values
			for (int index = 0; index < powerUps.Length; index++)
			{
				PowerUpType powerUpType = _appInject.ServerCommands.GetPowerUpTypeById(powerUps[index].powerup_id);
				_appInject.PowerUpModel.SetAmountPowerUp(powerUpType, powerUps[index].count);
				_appInject.PlayerPowerupsChangedSignal.Dispatch(powerUpType, powerUps[index].count);
			}
		}

		/// <summary>
		/// Full replace: clears amounts and allowed flags, then sets the count and allows each
		/// listed type, so only types the server sent end up allowed. A null array still leaves
		/// everything cleared, but returns before the save.
		/// </summary>
		public void SetPowerUps(UserPowerUpItem[] powerUps)
		{
			ResetPowerUps();
			if (powerUps == null)
			{
				return;
			}

			for (int index = 0; index < powerUps.Length; index++)
			{
				PowerUpType powerUpType = _appInject.ServerCommands.GetPowerUpTypeById(powerUps[index].powerup_id);
				_appInject.PowerUpModel.SetAmountPowerUp(powerUpType, powerUps[index].count);
				_appInject.PowerUpModel.SetAllowedPowerUp(powerUpType, true);
			}

			SaveLocalPlayer(true);
		}

		private void ResetPowerUps()
		{
			foreach (KeyValuePair<PowerUpType, PowerUp> item in _appInject.PowerUpModel.PowerUps)
			{
				_appInject.PowerUpModel.SetAllowedPowerUp(item.Key, false);
				_appInject.PowerUpModel.SetAmountPowerUp(item.Key, 0);
			}
		}

		/// <summary>
		/// A null array keeps the stored tutorial results. Otherwise all stored results are
		/// deleted, and only completed tutorials known to TutorialModel are written back with their
		/// Number.
		/// </summary>
		public void SetTutorialProgress(TutorialItem[] tutorialItems)
		{
			if (tutorialItems == null)
			{
				return;
			}

			_appInject.SQLGameService.DeleteAllTutorialsResult();
			for (int item = 0; item < tutorialItems.Length; item++)
			{
				TutorialItem tutorialResult = tutorialItems[item];
				if (tutorialResult.completion_state == ConstantStatic.TutorialCompletionStateCompleted)
				{
					TutorialLevel tutorial = _appInject.TutorialModel.GetTutorialById(tutorialResult.tutorial_id);
					if (tutorial != null)
					{
						_appInject.SQLGameService.SetTutorialCompleted(tutorialResult.tutorial_id, tutorial.Number);
					}
				}
			}
		}

		/// <summary>
		/// A null array keeps all progress. Otherwise stored and in-memory progress are cleared and
		/// rebuilt from the server items, and num tracks the highest contiguous unlocked level.
		/// </summary>
		public void SetLevelProgress(LevelItem[] levelItems)
		{

			if (levelItems == null)
			{
				return;
			}

			_appInject.SQLGameService.DeleteAllLevelResults();
			_appInject.LevelModel.ResetProgress();
			_appInject.PlayerModel.CurrentPlayer.LastUnlockedLevel = 1;
			int num = 1;
			Level level = null;
			for (int item = 0; item < levelItems.Length; item++)
			{
				LevelItem levelResult = levelItems[item];
				level = _appInject.LevelModel.GetLevel(levelResult.level_id);
				if (level == null)
				{
					continue;
				}

				// A level with no result gets a new completed LevelResult and takes its Number
				// from the server id. A level that already has a result keeps it, and only its
				// scores and stars change.
				if (level.Result == null)
				{
					level.Result = new LevelResult();
					level.Result.IsCompleted = true;
					level.Number = levelResult.level_id;
					level.Scores = levelResult.score;
					level.AmountStars = levelResult.stars;
				}
				else
				{
					level.Scores = levelResult.score;
					level.AmountStars = levelResult.stars;
				}

				if (levelResult.statistics != null)
				{
					level.PlayedTimes = levelResult.statistics.total_count;
					level.NumberOfWins = levelResult.statistics.win_count;
					level.NumberOfLose = levelResult.statistics.lose_count;
					level.NumberOfWinsWith3Stars = levelResult.statistics.three_stars_count;
				}

				// num advances only when the item is exactly the next expected level, reports
				// IsCompleted, and is below NumberLevels, so the items must come in ascending
				// order. Example: completed levels 1, 2 and 3 with NumberLevels 10 move num
				// 1→2→3→4. If the items arrive as 2 then 1, only level 1 matches and num ends at
				// 2.
				if (level.Number == num && level.IsCompleted && level.Number < _appInject.LevelModel.NumberLevels)
				{
					num = level.Number + 1;
				}
			}

			_appInject.PlayerModel.CurrentPlayer.LastUnlockedLevel = num;
			// The player row is saved with the new unlocked level before the level results are
			// inserted.
			_appInject.PlayerCommands.SaveLocalPlayer(true);
			level = _appInject.LevelModel.GetLevel(num);
			if (level != null)
			{
				level.IsCurrent = true;
			}

			// Writes every level in the model, not only the ones the server sent.
			_appInject.SQLGameService.InsertLevelsResult(_appInject.LevelModel.Levels);
		}

		#endregion

		/// <summary>
		/// Copies reward_count from static data into each power-up's MaxAmount. Types with no
		/// static entry keep their current maximum.
		/// </summary>
		private void UpdatePowerUpsMaxAmount()
		{
			foreach (KeyValuePair<PowerUpType, PowerUp> powerUp in _appInject.PowerUpModel.PowerUps)
			{
				PowerUpItem powerUpItem = _appInject.StaticModel.FindPowerUpItemByType(powerUp.Key);
				if (powerUpItem == null)
				{
					continue;

				}

				powerUp.Value.MaxAmount = powerUpItem.reward_count;
			}
		}

		/// <summary>
		/// Amount is cast to int, granted through the overload below, and the player is then saved.
		/// </summary>
		public void AddVirtualResource(Modules.App.Data.Resources.VirtualResource resource)
		{
			if (resource == null)
			{
				return;
			}

			AddVirtualResource(resource.Type, (int)resource.Amount);
			SaveLocalPlayer(true);
		}

		/// <summary>
		/// Sends each resource type to the command that owns it. This overload does not save, and
		/// any type not listed is ignored. LifesRefill ignores amount, and Moves only dispatches
		/// the purchase signal.
		/// </summary>
		public void AddVirtualResource(Modules.App.Data.Resources.VirtualResourceType type, int amount)
		{
			switch (type)
			{
			case Modules.App.Data.Resources.VirtualResourceType.PowerupShuffle:
				_appInject.PowerupsCommands.AddToPowerUp(Modules.App.Data.Powerups.PowerUpType.Shuffle, amount);
				break;

			case Modules.App.Data.Resources.VirtualResourceType.PowerupRemoveOne:
				_appInject.PowerupsCommands.AddToPowerUp(Modules.App.Data.Powerups.PowerUpType.RemoveOne, amount);
				break;

			case Modules.App.Data.Resources.VirtualResourceType.PowerupRemoveLine:
				_appInject.PowerupsCommands.AddToPowerUp(Modules.App.Data.Powerups.PowerUpType.RemoveLine, amount);
				break;

			case Modules.App.Data.Resources.VirtualResourceType.PowerupSwapTwo:
				_appInject.PowerupsCommands.AddToPowerUp(Modules.App.Data.Powerups.PowerUpType.SwapTwo, amount);
				break;

			case Modules.App.Data.Resources.VirtualResourceType.PowerupRemove3Area3x3:
				_appInject.PowerupsCommands.AddToPowerUp(Modules.App.Data.Powerups.PowerUpType.Remove3Area3x3, amount);
				break;

			case Modules.App.Data.Resources.VirtualResourceType.Lifes:
				_appInject.ClientService.AddLifes(amount, 0L);
				break;

			case Modules.App.Data.Resources.VirtualResourceType.LifesRefill:
				_appInject.ClientService.RefillLifes(0L);
				break;

			case Modules.App.Data.Resources.VirtualResourceType.Coins:
				_appInject.CoinsCommands.AddCoins(amount);
				break;

			case Modules.App.Data.Resources.VirtualResourceType.Moves:
				_appInject.UIPurchaseMoves.Dispatch();
				break;

			case Modules.App.Data.Resources.VirtualResourceType.SocialPoints:
				_appInject.SocialCommands.AddSocialPoint(amount);
				break;
			}
			
		}

		/// <summary>
		/// Unlike AddVirtualResource, this adds to the free power-up pool and does not save.
		/// </summary>
		public void AddTemporaryPowerUp(Modules.App.Data.Resources.VirtualResource resource)
		{
			if (resource == null)
			{
				return;
			}

			AddTemporaryPowerUp(resource.Type, (int)resource.Amount);
		}

		/// <summary>
		/// Only the five power-up types are handled. Any other type, such as lives or coins, does
		/// nothing.
		/// </summary>
		public void AddTemporaryPowerUp(Modules.App.Data.Resources.VirtualResourceType power, int amount)
		{
			switch (power)
			{
			case Modules.App.Data.Resources.VirtualResourceType.PowerupShuffle:
				_appInject.PowerupsCommands.AddToFreePowerUp(Modules.App.Data.Powerups.PowerUpType.Shuffle, amount);
				break;

			case Modules.App.Data.Resources.VirtualResourceType.PowerupRemoveOne:
				_appInject.PowerupsCommands.AddToFreePowerUp(Modules.App.Data.Powerups.PowerUpType.RemoveOne, amount);
				break;

			case Modules.App.Data.Resources.VirtualResourceType.PowerupRemoveLine:
				_appInject.PowerupsCommands.AddToFreePowerUp(Modules.App.Data.Powerups.PowerUpType.RemoveLine, amount);
				break;

			case Modules.App.Data.Resources.VirtualResourceType.PowerupSwapTwo:
				_appInject.PowerupsCommands.AddToFreePowerUp(Modules.App.Data.Powerups.PowerUpType.SwapTwo, amount);
				break;

			case Modules.App.Data.Resources.VirtualResourceType.PowerupRemove3Area3x3:
				_appInject.PowerupsCommands.AddToFreePowerUp(Modules.App.Data.Powerups.PowerUpType.Remove3Area3x3, amount);
				break;
			}
		}

		public void SetPreviousRateusShowingDate(DateTime date)
		{
			// ToFileTime converts the date to UTC and stores it as a Windows file time
			// (100-nanosecond ticks since 1601).
			_appInject.PlayerModel.CurrentPlayer.PreviousRatusShowingDate = date.ToFileTime();
			SaveLocalPlayer(true);
		}

		public void SetRateus()
		{
			_appInject.PlayerModel.CurrentPlayer.IsRateUs = true;
			SaveLocalPlayer(true);
		}

		public void SetCancleRateus()
		{
			_appInject.PlayerModel.CurrentPlayer.IsCancleRateUs = true;
			SaveLocalPlayer(true);
		}

		/// <summary>
		/// Dispatches RateUsCheckedSignal once, with true only when every gate passes in order: a
		/// level result exists; the level is a rate-us level or is at or past the last one; the
		/// player has neither rated nor cancelled; the showing-date check passes; and the result
		/// has 3 stars and is a new record.
		/// </summary>
		public void CheckRateUs()
		{
			Player player = _appInject.PlayerModel.CurrentPlayer;
			Int32 levelNumber = _appInject.InGameModel.LevelNumber;
			var result = _appInject.InGameModel.LevelResult;
			if (result == null)
			{
				_appInject.RateUsCheckedSignal.Dispatch(false);
				return;
			}

			if (!_appInject.RateUsModel.HasRateUsLevel(levelNumber) && _appInject.RateUsModel.LastRateUsLevelNumber() > levelNumber)
			{
				_appInject.RateUsCheckedSignal.Dispatch(false);
				return;
			}

			if (player.IsRateUs || player.IsCancleRateUs)
			{
				_appInject.RateUsCheckedSignal.Dispatch(false);
				return;
			}

			if (!_appInject.PlayerModel.CheckRateUsShowingDate())
			{
				_appInject.RateUsCheckedSignal.Dispatch(false);
				return;
			}

			if (result.AmountStars == 3 && result.IsNewRecord)
			{
				_appInject.RateUsCheckedSignal.Dispatch(true);
				return;
			}

			_appInject.RateUsCheckedSignal.Dispatch(false);
		}
	}
}
