/*
 * Client-side facade over the current player's lives, static game data, level loading and friend
 * scores, all reached through the injected AppContext. Life changes go through TimeLifeController,
 * and a successful change saves the player, fires PlayerLifesChangedSignal and the
 * UpdateTimerOfLifes event, and manages a one-second countdown coroutine hosted on AppContext. On
 * resume from pause the service pings the server and restarts the countdown from the returned
 * time. Friend lists and leaderboards come from FriendModel, with a server rating request used
 * when the model returns null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Common.Tools.Singleton;
using m3core.v3.api;
using m3core.v3.impl;
using Modules.App.Context;
using Modules.App.Data.Levels;
using Modules.App.Data.Users;
using Modules.App.Models;
using Modules.App.Services.Base;
using Modules.App.Services.Network.Data;
using Newtonsoft.Json;
using UnityEngine;
using LoaderLevelDataFromResource = m3core.v3.game.LoaderLevelDataFromResource;

namespace Modules.App.Services.Client
{
    public class ClientService : ServiceBase
    {
        /// <summary>
        /// Holds the second value seen on the previous tick of TimerCoroutine, used to spot ticks
        /// that did not drop by exactly one second.
        /// </summary>
        private int _lastSeconds;
        /// <summary>
        /// Handle of the running countdown. At most one runs, because StartTimerOfLife always stops
        /// the previous one first.
        /// </summary>
        private Coroutine _timerCoroutine;

        private readonly string NameStaticData = "static_data";
        /// <summary>
        /// This path is appended to Application.persistentDataPath, and NameStaticData is the
        /// bundled resource used when that file does not exist.
        /// </summary>
        private readonly string PathStaticData = "/static_data.json";

        public event Action<DateTime> UpdateTimerOfLifes;

        public bool IsTakeLife
        {
            get { return _currentPlayer.HasHookLife; }
        }
        
        private Player _currentPlayer
        {
            get { return _appInject.PlayerModel.CurrentPlayer; }
        }

        public ClientService() : base()
        {

        }

        public override void Initialize()
        {
            base.Initialize();

            // Must come after base.Initialize, because the pause listener is registered on
            // _appInject.
            _appInject.ApplicationPauseSignal.AddListener(AppContext_AplicationPause);
        }

        public override void Release()
        {
            // The countdown is stopped and the pause handler unhooked before the base clears
            // _appContext and _appInject, since both steps use those fields.
            StopTimerOfLife();
            _appInject.ApplicationPauseSignal.RemoveListener(AppContext_AplicationPause);

            base.Release();
        }

        /// <summary>
        /// Steps run in this order: mocks and the SQL connection, then static data into StaticModel
        /// before ServerCommands applies it, then loading the local player and the test-device
        /// check.
        /// </summary>
        public void InitializeLocalData()
        {
            _appInject.MockService.InitializeMocks();
            _appInject.SQLGameService.InitializeConnection();

            _appInject.StaticModel.ApplyStaticData(LoadStaticData());
            _appInject.ServerCommands.ApplyStaticData();

            _appInject.PlayerCommands.LoadLocalPlayer();

            _appInject.PlayerCommands.CheckTestDevice();
        }

        public void SaveStaticData(NetworkStaticData data)
        {
            // Serialises the data with Json.NET and overwrites the persisted file, which
            // LoadStaticData prefers over the bundled resource on the next start.
            SaveStaticData(JsonConvert.SerializeObject(data));
        }

        public bool IsTutorialLevels()
        {
            // True while the last unlocked level is at or below Player.NumberTutorialsLevels,
            // counting that boundary level itself.
            return _currentPlayer.LastUnlockedLevel <= Player.NumberTutorialsLevels;
        }

        private void SaveStaticData(string config)
        {
            File.WriteAllText(Application.persistentDataPath + PathStaticData, config);
        }

        private NetworkStaticData LoadStaticData()
        {
            // No persisted copy exists yet, so the bundled static_data resource is parsed instead.
            if (!File.Exists(Application.persistentDataPath + PathStaticData))
            {
                var config = LoaderLevelDataFromResource.LoadFromResource(NameStaticData);
                return JsonConvert.DeserializeObject<NetworkStaticData>(config);
            }

            var data = File.ReadAllText(Application.persistentDataPath + PathStaticData);
            NetworkStaticData staticData;
            // Only the persisted-file parse is wrapped, and a failure there returns null rather
            // than reading the bundled resource.
            try
            {
                staticData = JsonConvert.DeserializeObject<NetworkStaticData>(data);
            }
            catch (Exception)
            {
                staticData = null;
            }

            return staticData;
        }

        public ITarget GetTarget(int numberLevel)
        {
            return LoaderLevelDataFromResource.LoadTarget(numberLevel);
        }

        public LevelConfig GetLevel(int numberLevel, int numberSeed)
        {
            return LoaderLevelDataFromResource.LoadLevel(numberLevel, numberSeed);
        }

        public bool HasFullLifes()
        {
            // Five is treated as full here, in AddLifes, in TimerCoroutine and in the pause
            // handler.
            return _currentPlayer.Lifes == 5;
        }

        public bool HasLifes(long timeFromServer = 0)
        {
            // UpdateTimerAndLife runs first, so any change it makes to the count is seen by the
            // check below.
            UpdateTimerAndLife(timeFromServer);
            return _currentPlayer.Lifes > 0;
        }

        public bool TakeLife(bool value)
        {
            // Returns false when the flag already has the requested value and true when it was
            // changed.
            if (_currentPlayer.HasHookLife == value) return false;

            _currentPlayer.HasHookLife = value;
            return true;
        }

        public void AddLife(long timeFromServer)
        {
            AddLifes(1, timeFromServer);
        }

        public void RemoveLife(long timeFromServer = 0)
        {
            RemoveLifes(1, timeFromServer);
        }

        public void RefillLifes(long timeFromServer)
        {
            var numberOfLifes = _appInject.PlayerModel.GetLifesToRefill();
            // A refill count of zero skips the save, the signal and the timer update.
            if (numberOfLifes == 0) return;
            AddLifes(numberOfLifes, timeFromServer);
        }

        public void AddLifes(int numberLifes, long timeFromServer)
        {
            var result = _appInject.TimeLifeController.AddLifes(numberLifes, timeFromServer);
            // Only a successful add saves the player, refreshes the timer and signals the new
            // count, and reaching five also stops the countdown.
            if (result)
            {
                _appInject.PlayerCommands.SaveLocalPlayer();
                var timer = UpdateTimerProgress(timeFromServer);
                DispatchEventUpdateTimeOfLife(timer);

                if (_currentPlayer.Lifes == 5)
                {
                    StopTimerOfLife();
                }

                _appInject.PlayerLifesChangedSignal.Dispatch(_currentPlayer.Lifes);
            }
        }

        public void RemoveLifes(int numberLifes, long timeFromServer)
        {
            var result = _appInject.TimeLifeController.RemoveLifes(numberLifes, timeFromServer);
            // Follows the same steps as AddLifes, but restarts the countdown instead of stopping
            // it.
            if (result)
            {
                _appInject.PlayerCommands.SaveLocalPlayer();
                _appInject.PlayerLifesChangedSignal.Dispatch(_currentPlayer.Lifes);
                
                var timer = UpdateTimerProgress(timeFromServer);
                DispatchEventUpdateTimeOfLife(timer);
                StartTimerOfLife(timer);
            }
        }

        public DateTime UpdateTimerAndLife(long timeFromServer)
        {
            var oldLifes = _currentPlayer.Lifes;
            // The controller may change the count, so it is compared before and after and the
            // signal fires only on a real change. The player is saved either way.
            var timer = _appInject.TimeLifeController.UpdateTimeProgressAndLifes(timeFromServer);

            if (oldLifes != _currentPlayer.Lifes)
            {
                _appInject.PlayerLifesChangedSignal.Dispatch(_currentPlayer.Lifes);
            }

            _appInject.PlayerCommands.SaveLocalPlayer(false);
            return timer;
        }

        public DateTime UpdateTimerProgress(long timeFromServer = 0)
        {
            return _appInject.TimeLifeController.UpdateTimeProgress(timeFromServer);
        }

        private void AppContext_AplicationPause(bool isPause)
        {
            // Only resume, where isPause is false, does anything. The handler returns early once
            // the injection or its ServerCommands is gone.
            if (!isPause)
            {
                if (_appInject == null || _appInject.ServerCommands == null)
                {
                    return;
                }

                _appInject.ServerCommands.PingServer(timeFromServer =>
                {
                    var timer = UpdateTimerProgress(timeFromServer);
                    DispatchEventUpdateTimeOfLife(timer);
                    // The countdown restarts only while lives are below five, and the server time
                    // is broadcast through CurrentTTimeFromServerSignal in both cases.
                    if (_appInject.PlayerModel.CurrentPlayer.Lifes != 5)
                    {
                        StartTimerOfLife(timeFromServer);
                    }

                    _appInject.CurrentTTimeFromServerSignal.Dispatch(timeFromServer);
                }, null);
            }
        }

        public void StartTimerOfLife(long timeFromServer)
        {
            var timer = UpdateTimerProgress(timeFromServer);
            DispatchEventUpdateTimeOfLife(timer);

            StartTimerOfLife(timer);
        }

        public void StartTimerOfLife(DateTime timer)
        {
            StopTimerOfLife();
            // Coroutines are started on AppContext because this class is not a MonoBehaviour and
            // cannot run them itself.
            _timerCoroutine = _appContext.StartCoroutine(TimerCoroutine(timer, 0));
        }

        private void StopTimerOfLife()
        {
            if (_timerCoroutine != null)
            {
                _appContext.StopCoroutine(_timerCoroutine);
                _timerCoroutine = null;
            }
        }

        /// <summary>
        /// Runs once per second, with timeFromServer fixed at 0 by StartTimerOfLife. Each tick
        /// sends the timer to listeners. When the timer shows minute 0 and second 0, lives are
        /// updated and the loop ends if they have reached five.
        /// </summary>
        private IEnumerator TimerCoroutine(DateTime timer, long timeFromServer)
        {
            while (true)
            {
                DispatchEventUpdateTimeOfLife(timer);
                if (timer.Minute == 0 && timer.Second == 0)
                {
                    UpdateTimerAndLife(timeFromServer);
                    DispatchEventUpdateTimeOfLife(timer);

                    if (_currentPlayer.Lifes == 5) yield break;
                }

                // A normal tick drops the second by exactly one, for example from 30 to 29, and is
                // simply recorded. Any other step, such as 30 to 27 after a stall or 0 to 59 at a
                // wrap, re-syncs through UpdateTimerAndLife.
                if (_lastSeconds - timer.Second != 1)
                {
                    _lastSeconds = timer.Second;
                    timer = UpdateTimerAndLife(timeFromServer);
                }
                else
                {
                    _lastSeconds = timer.Second;
                }

                // The timer is recomputed on every pass, so the value returned by
                // UpdateTimerAndLife above is replaced before the next tick.
                timer = UpdateTimerProgress(timeFromServer);
                yield return new WaitForSeconds(1);
            }
        }

        public void DispatchEventUpdateTimeOfLife(DateTime timer)
        {
            if (UpdateTimerOfLifes != null) UpdateTimerOfLifes.Invoke(timer);
        }

        public void GetBeatedFriends(int numberLevel, int newScore, int lastScore, Action<List<Friend>> onCompleted, Action onFail)
        {
            // When the connection check fails, only onFail runs and onCompleted is never called.
            if (!_appInject.LanmezaCommands.IsLanmezaConnected())
            {
                if (onFail != null) onFail.Invoke();
                return;
            }

            var friendsList = _appInject.FriendModel.GetBeatedFriends(numberLevel, newScore, lastScore);
            // A non-null list from FriendModel is used at once. A null list triggers a
            // SocialRatingLevel request, after which the model is queried again with the same
            // arguments.
            if (friendsList != null)
            {
                friendsList.Sort();
                if (onCompleted != null) onCompleted.Invoke(friendsList);
            }
            else
            {
                _appInject.ServerCommands.SocialRatingLevel(numberLevel, scores =>
                {
                    var friends = _appInject.FriendModel.GetBeatedFriends(numberLevel, newScore, lastScore);
                    friends.Sort();
                    if (onCompleted != null) onCompleted.Invoke(friends);
                }, onFail);
            }
        }

        public List<Friend> GetFriendsByGame(bool hasGame)
        {
            var intersectionsFriends = new List<Friend>();
            foreach (var item in _appInject.FriendModel.Friends)
            {
                // Anonymous friends are skipped whatever their HasGame value.
                if (item.Value.IsAnonymous) continue;

                if (item.Value.HasGame == hasGame)
                {
                    intersectionsFriends.Add(item.Value);
                }
            }

            // List.Sort without a comparer uses Friend's own comparison, which therefore decides
            // the order here and in the other sorted lists.
            intersectionsFriends.Sort();

            return intersectionsFriends;
        }

        public List<Friend> GetFriendsAllFriends()
        {
            var friends = new List<Friend>();
            foreach (var item in _appInject.FriendModel.Friends)
            {
                friends.Add(item.Value);
            }

            friends.Sort();

            return friends;
        }

        public void GetFriendLeaderboard(int numberLevel, Action<List<LevelScore>> onCompleted, Action onFail = null)
        {
            if (!_appInject.LanmezaCommands.IsLanmezaConnected())
            {
                if (onFail != null) onFail.Invoke();
                return;
            }

            var scores = _appInject.FriendModel.GetFirst10Scores(numberLevel);
            if (scores != null)
            {
                // The player's own score is appended before sorting, so the list can hold one more
                // entry than the model returned.
                var playerScore = GetPlayerScore(numberLevel);
                if (playerScore != null)
                {
                    scores.Add(playerScore);
                }

                scores.Sort();
                if (onCompleted != null) onCompleted.Invoke(scores);
            }
            else
            {
                _appInject.ServerCommands.SocialRatingLevel(numberLevel, response =>
                {
                    scores = _appInject.FriendModel.GetFirst10Scores(numberLevel);
                    if (scores == null)
                    {
                        // A null list after the request becomes empty, so onCompleted still
                        // receives the player's own score if there is one.
                        scores = new List<LevelScore>();
                    }

                    var playerScore = GetPlayerScore(numberLevel);
                    if (playerScore != null)
                    {
                        scores.Add(playerScore);
                    }

                    scores.Sort();
                    if (onCompleted != null) onCompleted.Invoke(scores);
                }, onFail);
            }
        }

        private LevelScore GetPlayerScore(int numberLevel)
        {
            var playerScore = new LevelScore();
            var level = _appInject.LevelsCommands.GetLevel(numberLevel);
            var result = level.Result;
            // A missing result or a score of zero leaves the player out of the leaderboard.
            if (result == null || result.Scores == 0) return null;
            playerScore.NumberScore = result.Scores;
            
            var player = _appInject.PlayerModel.CurrentPlayer;
            var friend = _appInject.FriendModel.CurrentPlayer;
            // The player's avatar, silhouette flag, id and name are written onto the object that
            // FriendModel.CurrentPlayer returns, and that object becomes the entry's Friend.
            friend.Avatar = player.Avatar;
            friend.IsSilhouette = player.IsSilhouette;
            friend.UserId = player.UserId;
            friend.Name = player.Name;
            playerScore.Friend = friend;

            return playerScore;
        }
    }
}
