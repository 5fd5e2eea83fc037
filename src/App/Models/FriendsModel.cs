/*
 * Keeps the player's friends keyed by Id, the current player, a small per-level cache of
 * leaderboards, and client-side gift and invite cooldowns. Friends are added once per Id and can
 * then be found by Id, FriendshipId or UserId. Leaderboards are stored by level id, and later
 * queries read the cached lists in their stored order. The UpdateTimeForFriends overload that
 * takes server time turns server timestamps into deadlines on the client timer, and the
 * single-argument overload clears deadlines that have passed.
 */
using System;
using System.Collections.Generic;
using Modules.App.Data.Levels;
using Modules.App.Data.Users;
using Modules.App.Models.Base;
using Modules.App.Services.Network.Data;
using UnityEngine;

namespace Modules.App.Models
{
    public class FriendsModel
    {
        /// <summary>
        /// Eviction runs only when the cache already holds more than this many entries, so the
        /// cache settles at three leaderboards.
        /// </summary>
        private const int MaxSizeCacheLeaderboard = 2;
        /// <summary>
        /// Upper bound on the entries GetFirst10Scores copies.
        /// </summary>
        private const int MaxSizeSmallLeaderboard = 10;

        /// <summary>
        /// Keyed by Friend.Id; AddFriend keeps the first friend added for an Id.
        /// </summary>
        private Dictionary<string, Friend> _friends;
        public Friend CurrentPlayer; 
       
        private Dictionary<int, List<LevelScore>> _leaderboards;

        public FriendsModel()
        {
            CurrentPlayer = new Friend();
            _friends = new Dictionary<string, Friend>();
            _leaderboards = new Dictionary<int, List<LevelScore>>();
        }

        public Dictionary<string, Friend> Friends
        {
            get { return _friends; }
            set { _friends = value; }
        }
        
        #region Public Methods

        /// <summary>
        /// Null friends and friends whose Id is already present are ignored, so a later copy never
        /// replaces the stored one.
        /// </summary>
        public void AddFriend(Friend friend)
        {
            if (friend == null) return;
            if (_friends.ContainsKey(friend.Id)) return;
            _friends.Add(friend.Id, friend);
        }

        public Friend GetFriend(string id)
        {
            if (_friends.ContainsKey(id))
            {
                return _friends[id];
            }
            return null;
        }

        /// <summary>
        /// Creates friends with Id and Name "Test 0" onward, each with the silhouette avatar; ids
        /// already in the dictionary are skipped by AddFriend.
        /// </summary>
        public void GenerateDebugFriends(int numberfriends, Func<bool, Sprite> getDefaultAvatar)
        {
            for(int i = 0; i < numberfriends; i++)
            {
                var friend = new Friend();
                friend.Id = "Test " + i;
                friend.IsSilhouette = true;
                friend.Avatar = getDefaultAvatar(true);
                friend.Name= "Test " + i;
                AddFriend(friend);
            }
        }

        /// <summary>
        /// Linear scan returning the first friend with this FriendshipId, or null.
        /// </summary>
        public Friend GetFriendByFriendshipId(int id)
        {
            foreach (var pair in _friends)
            {
                if (pair.Value.FriendshipId == id)
                    return pair.Value;
            }

            return null;
        }

        /// <summary>
        /// Same scan by server UserId; null when no friend has it.
        /// </summary>
        public Friend GetFriendByUserId(string id)
        {
            foreach (var pair in _friends)
            {
                if (pair.Value.UserId == id)
                    return pair.Value;
            }

            return null;
        }
        
        /// <summary>
        /// Array order follows the dictionary's enumeration order, not any ranking.
        /// </summary>
        public string[] GetFriendsId()
        {
            string[] ids = new string[Friends.Count];
            int c = 0;
            foreach (var pair in Friends)
            {
                ids[c] = pair.Key;
                c += 1;
            }

            return ids;
        }
        
        /// <summary>
        /// Only friends with a positive FriendshipId are included; zero or negative counts as no
        /// friendship id.
        /// </summary>
        public string[] GetFriendsIdWithFriendShipId()
        {
            var ids = new List<string>();
            foreach (var pair in Friends)
            {
                if (pair.Value.FriendshipId > 0)
                {
                    ids.Add(pair.Key);
                }
            }

            return ids.ToArray();
        }
        
        /// <summary>
        /// Collects friends whose UserId is null or empty.
        /// </summary>
        public string[] GetFriendsIdWithouServerId()
        {
            var ids = new List<string>();
            foreach (var pair in Friends)
            {
                if (string.IsNullOrEmpty(pair.Value.UserId))
                {
                    ids.Add(pair.Key);
                }
            }

            return ids.ToArray();
        }

        #region LEADERBOARD

        /// <summary>
        /// When more than MaxSizeCacheLeaderboard entries exist, removes whichever key the
        /// dictionary enumerates first, which may even be levelId. An existing entry for levelId is
        /// then dropped so Add never throws, and the new list replaces it.
        /// </summary>
        public void AddLeaderboard(int levelId, List<LevelScore> scores)
        {
            if (_leaderboards.Count > MaxSizeCacheLeaderboard)
            {
                var enumerator = _leaderboards.Keys.GetEnumerator();
                enumerator.MoveNext();
                var currentKey = enumerator.Current;
                _leaderboards.Remove(currentKey);
            }
           
            if (_leaderboards.ContainsKey(levelId))
            {
                _leaderboards.Remove(levelId);
            }

            _leaderboards.Add(levelId, scores);
        }

        /// <summary>
        /// Returns friends whose score s satisfies lastScore &lt;= s &lt; newScore; e.g. lastScore
        /// 100, newScore 250 includes scores 100 and 200 but not 250 or 90. Returns null, not an
        /// empty list, when the level's leaderboard is not cached.
        /// </summary>
        public List<Friend> GetBeatedFriends(int levelId, int newScore, int lastScore)
        {
            if (!_leaderboards.ContainsKey(levelId)) return null;
            var lboard = _leaderboards[levelId];
            var friends = new List<Friend>();
            var size = lboard.Count;
            for (int i = 0; i < size; i++)
            {
                var score = lboard[i].NumberScore;
                if (newScore > score && score >= lastScore)
                {
                    friends.Add(lboard[i].Friend);
                }
            }

            return friends;
        }

        public List<LevelScore> GetLeaderboard(int levelId)
        {
            if (_leaderboards.ContainsKey(levelId))
            {
                return _leaderboards[levelId];
            }

            return null;
        }

        /// <summary>
        /// Copies at most ten entries in stored order into a new list; returns null when the level
        /// is not cached or its leaderboard is empty.
        /// </summary>
        public List<LevelScore> GetFirst10Scores(int levelId)
        {
            if (!_leaderboards.ContainsKey(levelId))
            {
                return null;
            }

            var lboard = _leaderboards[levelId];
            if (lboard.Count == 0)
            {
                return null;
            }
            var list = new List<LevelScore>();
            var rank = lboard.Count < MaxSizeSmallLeaderboard ? lboard.Count : MaxSizeSmallLeaderboard;
            for (int i = 0; i < rank; i++)
            {
                list.Add(lboard[i]);
            }

            return list;
        }
        #endregion

        /// <summary>
        /// diff is the time since the gift on the server clock, and the cooldown length minus diff
        /// is what remains, projected onto the client timer. E.g. cooldown 3600, server time 10000,
        /// gift at 9000: diff 1000, so the deadline is currentTimer + 2600. An expired cooldown
        /// stores 0. Invites follow the same steps.
        /// </summary>
        public void UpdateTimeForFriends(long currentTimer, long timeFromServer)
        {
            foreach (var pair in Friends)
            {
                var friend = pair.Value;
                long diff = timeFromServer - friend.GiftTimestamp;
                if (ConstantStatic.SocialGiftTimeStamp - diff > 0)
                {
                    friend.GiftTimestampClient = currentTimer + (ConstantStatic.SocialGiftTimeStamp - diff);
                }
                else
                {
                    friend.GiftTimestampClient = 0;
                }
                
                diff = timeFromServer - friend.InviteTimestamp;
                if (ConstantStatic.SocialInviteTimeStamp - diff > 0)
                {
                    friend.IntiteTimestampClient = currentTimer + (ConstantStatic.SocialInviteTimeStamp - diff);
                }
                else
                {
                    friend.IntiteTimestampClient = 0;
                }
            }
        }
        
        /// <summary>
        /// Clears any gift or invite deadline at or before currentTimer to 0, the same value the
        /// other overload uses for an expired cooldown.
        /// </summary>
        public void UpdateTimeForFriends(long currentTimer)
        {
            foreach (var pair in Friends)
            {
                var friend = pair.Value;
                long diff = friend.GiftTimestampClient - currentTimer;
                if (diff <= 0)
                {
                    friend.GiftTimestampClient = 0;
                }
                
                diff = friend.IntiteTimestampClient- currentTimer;
                if (diff <= 0)
                {
                    friend.IntiteTimestampClient = 0;
                }
            }
        }
        #endregion
    }
}
