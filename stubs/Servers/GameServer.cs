// Stand-in for the game's server: answers every cmd_id that the game's NetworkService posts, in the shapes of its
// Response and Data classes, from per-user state kept in memory; costs and amounts come from the static data.
// Error ids (body {"status":"error","id":..,"description":..}):
//   100 bad request or unknown cmd_id        101 client_version is not 1 (hi)      102 static_version is not ours (hi)
//   103 wrong security_key                   106 register_lanmeza: no user to merge  107 wrong auth_key
//   108 cheat by a user who is not admin     201 unknown user_id, or a friend link not the user's / not playing
//   213 no such social gift                  220 no more invites to that friend now  221 gift to that friend too soon
//   230 not enough gold                      231 lives already full                  232 no such power-up left to use
//   240 unknown level, tutorial, power-up, reward or completion state               250 in-app purchase not verified
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Servers
{
    class User
    {
        public int Id, Gold, Lives, SocialExp, SocialLevel, InappsCount, LoginGuestCount, LoginLanmezaCount;
        public long LivesTimestamp;
        public string Hwid, LanmezaId, Name, AuthKey, CountryCode = "ZZ";
        public Dictionary<int, int> PowerUps = new Dictionary<int, int>();
        public SortedDictionary<int, LevelRecord> Levels = new SortedDictionary<int, LevelRecord>();
        public Dictionary<int, int> Tutorials = new Dictionary<int, int>();
        public List<TutorialReward> TutorialRewards = new List<TutorialReward>();
        public List<Friendship> Friends = new List<Friendship>();
        public List<SocialReward> SocialRewards = new List<SocialReward>();
    }

    class LevelRecord { public int LevelId, Stars, Score, Total, Wins, Loses, ThreeStars; }
    class TutorialReward { public int Id, TutorialId, PowerUpId, PowerUpCount, Gold; }
    class Friendship { public int Id, GiftCount, InviteCount; public string LanmezaId; public long GiftTimestamp, InviteTimestamp; }
    class SocialReward { public int Id, StaticId, Gold, Life, PowerUpId, PowerUpCount; }
    class Gift { public int Id, Sender, Receiver; }

    class Refusal : Exception
    {
        public readonly int Id;
        public Refusal(int id, string description) : base(description) { Id = id; }
    }

    class GameServer
    {
        readonly JObject _static;
        readonly List<string> _keys;
        readonly Dictionary<int, User> _users = new Dictionary<int, User>();
        readonly List<Gift> _gifts = new List<Gift>();
        int _nextUserId = 1;
        int _nextId = 1;
        Dictionary<string, string> _form;

        public GameServer(JObject staticData, List<string> keys)
        {
            _static = staticData;
            _keys = keys;
        }

        static long Now { get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

        public User FindByLanmeza(string lanmezaId)
        {
            return _users.Values.FirstOrDefault(u => u.LanmezaId != null && u.LanmezaId == lanmezaId);
        }

        public string Handle(Dictionary<string, string> form)
        {
            _form = form;
            try
            {
                return JsonConvert.SerializeObject(Answer(S("cmd_id")));
            }
            catch (Refusal refusal)
            {
                return JsonConvert.SerializeObject(new { status = "error", id = refusal.Id, description = refusal.Message });
            }
            catch (Exception e) when (e is FormatException || e is OverflowException || e is IndexOutOfRangeException)
            {
                return JsonConvert.SerializeObject(new { status = "error", id = 100, description = e.Message });
            }
        }

        object Answer(string cmd)
        {
            User u;
            switch (cmd)
            {
                case "hi":
                    CheckKey();
                    if (I("client_version") != 1) throw new Refusal(101, "client version is not correct");
                    if (_static["static_version"] != null && I("static_version") != (int)_static["static_version"])
                        throw new Refusal(102, "static version is not correct");
                    return new { timestamp = Now };
                case "register":
                    CheckKey();
                    return new { user_id = NewUser(S("hwid"), null).Id, timestamp = Now };
                case "register_lanmeza":
                    CheckKey();
                    u = FindByLanmeza(Needed("lanmeza_id"));
                    if (u == null && I("user_id") != 0 && !_users.TryGetValue(I("user_id"), out u))
                        throw new Refusal(106, "no account to merge with");
                    if (u == null || (u.LanmezaId != null && u.LanmezaId != S("lanmeza_id"))) u = NewUser(S("hwid"), S("lanmeza_id"));
                    u.LanmezaId = S("lanmeza_id");
                    u.Hwid = S("hwid");
                    return new { user_id = u.Id, timestamp = Now };
                case "geo":
                    CheckKey();
                    return new { timestamp = Now, country_code = Known().CountryCode };
                case "login":
                    CheckKey();
                    u = Known();
                    u.LoginGuestCount++;
                    return LoginReply(u);
                case "login_lanmeza":
                    CheckKey();
                    u = FindByLanmeza(Needed("lanmeza_id"));
                    if (u == null)
                    {
                        u = Known();
                        if (u.LanmezaId != null) throw new Refusal(201, "the user has another lanmeza id");
                        u.LanmezaId = S("lanmeza_id");
                    }
                    Regenerate(u);
                    u.LoginLanmezaCount++;
                    return LoginReply(u);
                case "user_set_name":
                    Authorized().Name = S("name");
                    return new { timestamp = Now };
                case "social_friends_register":
                    u = Authorized();
                    foreach (string id in S("friends").Split('|', StringSplitOptions.RemoveEmptyEntries))
                    {
                        if (!u.Friends.Any(f => f.LanmezaId == id)) u.Friends.Add(new Friendship { Id = _nextId++, LanmezaId = id });
                    }
                    return new { timestamp = Now, user_model = Model(u), user_friends = u.Friends.Select(FriendItem).ToArray() };
                case "social_rating_progress":
                    u = Authorized();
                    return new { timestamp = Now, user_model = Model(u),
                        friends_progress = Playing(u).Select(f => new { user_id = f.Id, level_id = Unlocked(f) }).ToArray() };
                case "social_rating_level":
                    u = Authorized();
                    int levelId = I("level_id");
                    return new { timestamp = Now, user_model = Model(u),
                        level_progress = Playing(u).Where(f => f.Levels.ContainsKey(levelId) && f.Levels[levelId].Wins > 0)
                            .Select(f => new { user_id = f.Id, level_id = levelId, stars = f.Levels[levelId].Stars, score = f.Levels[levelId].Score }).ToArray() };
                case "social_gift_list":
                    u = Authorized();
                    return new { timestamp = Now, user_model = Model(u), social_gifts = GiftsFor(u) };
                case "social_gift_accept":
                    u = Authorized();
                    Gift gift = _gifts.Find(g => g.Id == I("social_gift_id") && g.Receiver == u.Id);
                    if (gift == null) throw new Refusal(213, "no such social gift");
                    _gifts.Remove(gift);
                    AddLives(u, (int)Const("SOCIAL_GIFT_LIFE_REWARD"));
                    return new { timestamp = Now, user_model = Model(u), social_gifts = GiftsFor(u) };
                case "social_gift_send":
                    u = Authorized();
                    Friendship giftTo = Friend(u);
                    User receiver = FindByLanmeza(giftTo.LanmezaId);
                    if (receiver == null) throw new Refusal(201, "the friend does not play");
                    if (giftTo.GiftTimestamp != 0 && Now - giftTo.GiftTimestamp < Const("SOCIAL_GIFT_COOLDOWN"))
                        throw new Refusal(221, "a gift to this friend was sent too recently");
                    giftTo.GiftCount++;
                    giftTo.GiftTimestamp = Now;
                    _gifts.Add(new Gift { Id = _nextId++, Sender = u.Id, Receiver = receiver.Id });
                    return SocialReply(u, giftTo, AddExp(u, (int)Const("SOCIAL_GIFT_SOCIAL_EXP_REWARD")));
                case "social_invite":
                    u = Authorized();
                    Friendship invited = Friend(u);
                    long limit = Const("SOCIAL_INVITE_LIMIT");
                    if ((limit > 0 && invited.InviteCount >= limit)
                        || (invited.InviteTimestamp != 0 && Now - invited.InviteTimestamp < Const("SOCIAL_INVITE_COOLDOWN")))
                        throw new Refusal(220, "no more invites to this friend now");
                    invited.InviteCount++;
                    invited.InviteTimestamp = Now;
                    return SocialReply(u, invited, AddExp(u, (int)Const("SOCIAL_INVITE_SOCIAL_EXP_REWARD")));
                case "social_reward_claim":
                    u = Authorized();
                    SocialReward social = u.SocialRewards.Find(r => r.Id == I("social_reward_id"));
                    if (social == null) throw new Refusal(240, "no such social reward");
                    u.SocialRewards.Remove(social);
                    u.Gold += social.Gold;
                    AddLives(u, social.Life);
                    AddPowerUp(u, social.PowerUpId, social.PowerUpCount);
                    return new { timestamp = Now, user_model = Model(u), user_powerups = PowerUps(u), social_rewards = new[] { SocialRewardItem(social) } };
                case "tutorial_record":
                    return TutorialRecord(Authorized());
                case "tutorial_reward":
                    u = Authorized();
                    TutorialReward reward = u.TutorialRewards.Find(r => r.Id == I("tutorial_reward_id"));
                    if (reward == null) throw new Refusal(240, "no such tutorial reward");
                    u.TutorialRewards.Remove(reward);
                    u.Gold += reward.Gold;
                    AddPowerUp(u, reward.PowerUpId, reward.PowerUpCount);
                    return new { timestamp = Now, user_model = Model(u), user_powerup = PowerUps(u), user_tutorial = Tutorials(u),
                        user_tutorial_rewards = TutorialRewards(u.TutorialRewards) };
                case "level_record":
                    return LevelRecord(Authorized());
                case "level_consume_powerup":
                    u = Authorized();
                    if (!u.PowerUps.TryGetValue(I("powerup_id"), out int left) || left <= 0) throw new Refusal(232, "no such power-up left");
                    u.PowerUps[I("powerup_id")] = left - 1;
                    return PowerUpReply(u);
                case "purchase_powerup":
                    u = Authorized();
                    JToken powerUp = List("powerups").FirstOrDefault(p => N(p, "id") == I("powerup_id"));
                    if (powerUp == null) throw new Refusal(240, "no such power-up");
                    Pay(u, N(powerUp, "condition_gold"));
                    AddPowerUp(u, N(powerUp, "id"), N(powerUp, "reward_count"));
                    return PowerUpReply(u);
                case "purchase_live":
                    u = Authorized();
                    if (u.Lives >= MaxLives) throw new Refusal(231, "lives are full");
                    Pay(u, (int)Const("FULL_LIFES_RESTORE_COST"));
                    u.Lives = MaxLives;
                    u.LivesTimestamp = Now;
                    return new { timestamp = Now, user_model = Model(u) };
                case "purchase_moves":
                    u = Authorized();
                    Pay(u, (int)Const("MOVES_RESTORE_COST"));
                    return new { timestamp = Now, user_model = Model(u) };
                case "inapp_android":
                    return InApp(Authorized());
                case "ping":
                    Authorized();
                    return new { timestamp = Now };
                case "cheat_gold":
                    u = Admin();
                    u.Gold = I("gold");
                    return new { timestamp = Now, user_model = Model(u) };
                case "cheat_lives":
                    u = Admin();
                    u.Lives = Math.Clamp(I("lives"), 0, MaxLives);
                    u.LivesTimestamp = Now;
                    return new { timestamp = Now, user_model = Model(u) };
                case "cheat_social":
                    u = Admin();
                    u.SocialExp = I("social_exp");
                    u.SocialLevel = I("social_level");
                    return new { timestamp = Now, user_model = Model(u) };
                case "cheat_powerup":
                    u = Admin();
                    foreach (string[] item in Decoded("powerups")) u.PowerUps[int.Parse(item[0])] = int.Parse(item[1]);
                    return PowerUpReply(u);
                case "cheat_level":
                    u = Admin();
                    u.Levels.Clear();
                    foreach (string[] item in Decoded("levels").Where(i => int.Parse(i[4]) == Const("LEVEL_COMPLETION_STATE_GOAL_REACHED")))
                    {
                        int stars = int.Parse(item[1]);
                        u.Levels[int.Parse(item[0])] = new LevelRecord { LevelId = int.Parse(item[0]), Stars = stars, Score = int.Parse(item[2]),
                            Total = 1, Wins = 1, ThreeStars = stars == 3 ? 1 : 0 };
                    }
                    return new { timestamp = Now, user_model = Model(u), user_levels = WonLevels(u), user_tutorial = Tutorials(u), user_powerups = PowerUps(u) };
                case "cheat_reset":
                    u = Admin();
                    Reset(u);
                    return new { timestamp = Now, gamestate = GameState(u) };
            }
            throw new Refusal(100, "unknown cmd_id " + cmd);
        }

        object TutorialRecord(User u)
        {
            int id = I("tutorial_id"), state = I("completion_state"), completed = (int)Const("TUTORIAL_COMPLETION_STATE_COMPLETED");
            JToken tutorial = List("locations").SelectMany(l => l["levels"] as JArray ?? new JArray()).Select(l => l["tutorial"])
                .FirstOrDefault(t => t is JObject && N(t, "id") == id);
            if (tutorial == null) throw new Refusal(240, "no such tutorial");
            bool firstCompletion = state == completed && !(u.Tutorials.TryGetValue(id, out int old) && old == completed);
            if (!(u.Tutorials.TryGetValue(id, out old) && old == completed)) u.Tutorials[id] = state;
            TutorialReward reward = null;
            if (firstCompletion)
            {
                // A power-up tutorial's reward is what the player kept of its free power-ups: its count less those spent.
                int powerUpId = N(tutorial, "reward_perma_powerup_id");
                int kept = powerUpId == 0 ? 0 : Math.Max(0, N(tutorial, "reward_perma_powerup_count") - I("powerup_count"));
                if (powerUpId != 0) AddPowerUp(u, powerUpId, 0);
                if (kept > 0 || N(tutorial, "reward_gold") > 0)
                {
                    reward = new TutorialReward { Id = _nextId++, TutorialId = id, PowerUpId = powerUpId, PowerUpCount = kept, Gold = N(tutorial, "reward_gold") };
                    u.TutorialRewards.Add(reward);
                }
            }
            return new { timestamp = Now, user_model = Model(u), user_powerup = PowerUps(u), user_tutorial = Tutorials(u),
                user_tutorial_rewards = TutorialRewards(reward == null ? new TutorialReward[0] : new[] { reward }) };
        }

        object LevelRecord(User u)
        {
            int levelId = I("level_id"), state = I("completion_state");
            JToken[] levels = List("locations").SelectMany(l => l["levels"] as JArray ?? new JArray()).ToArray();
            if (levels.Length > 0 && !levels.Any(l => N(l, "id") == levelId)) throw new Refusal(240, "no such level");
            bool won = state == Const("LEVEL_COMPLETION_STATE_GOAL_REACHED");
            if (!won && state != Const("LEVEL_COMPLETION_STATE_NO_MORE_MOVES") && state != Const("LEVEL_COMPLETION_STATE_LEVEL_LEAVED"))
                throw new Refusal(240, "no such completion state");
            if (!u.Levels.TryGetValue(levelId, out LevelRecord record)) u.Levels[levelId] = record = new LevelRecord { LevelId = levelId };
            record.Total++;
            if (won)
            {
                record.Wins++;
                if (I("stars") == 3) record.ThreeStars++;
                if (I("score") > record.Score)
                {
                    record.Score = I("score");
                    record.Stars = I("stars");
                }
            }
            else
            {
                record.Loses++;
                if (u.Lives >= MaxLives) u.LivesTimestamp = Now;
                if (u.Lives > 0) u.Lives--;
            }
            return new { timestamp = Now, user_model = Model(u), user_level = u.Levels.Values.Select(LevelItem).ToArray() };
        }

        object InApp(User u)
        {
            // The signed data is Base64 of a JSON purchase that names its product in "productId"; the product must be
            // one of the static data's in-apps (matched on package_id, the id the client buys and consumes).
            string productId = null;
            try
            {
                productId = (string)JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(S("signed_data"))))["productId"];
            }
            catch (FormatException) { }
            catch (JsonException) { }
            JToken inapp = List("inapps").FirstOrDefault(i => productId != null && (string)i["package_id"] == productId);
            if (inapp == null || S("receipt") == string.Empty) throw new Refusal(250, "purchase not verified");
            u.Gold += N(inapp, "gold") + N(inapp, "gold_bonus");
            u.InappsCount++;
            return new { product_id = productId, is_test = I("is_test_inapp"), user_model = Model(u) };
        }

        // Requests

        string S(string name)
        {
            return _form.TryGetValue(name, out string value) ? value : string.Empty;
        }

        int I(string name)
        {
            return S(name) == string.Empty ? 0 : int.Parse(S(name));
        }

        string Needed(string name)
        {
            if (S(name) == string.Empty) throw new Refusal(100, name + " is missing");
            return S(name);
        }

        IEnumerable<string[]> Decoded(string name)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(S(name))).Split(',', StringSplitOptions.RemoveEmptyEntries).Select(i => i.Split(':'));
        }

        void CheckKey()
        {
            if (_keys.Count > 0 && !_keys.Contains(S("security_key"))) throw new Refusal(103, "wrong security key");
        }

        User Known()
        {
            if (!_users.TryGetValue(I("user_id"), out User u)) throw new Refusal(201, "no user with this id");
            Regenerate(u);
            return u;
        }

        User Authorized()
        {
            User u = Known();
            if (u.AuthKey == null || u.AuthKey != S("auth_key")) throw new Refusal(107, "wrong auth key");
            return u;
        }

        User Admin()
        {
            User u = Authorized();
            if (!IsAdmin(u)) throw new Refusal(108, "cheats are for admins");
            return u;
        }

        Friendship Friend(User u)
        {
            Friendship friend = u.Friends.Find(f => f.Id == I("user_friend_id"));
            if (friend == null) throw new Refusal(201, "no such friend");
            return friend;
        }

        // Static data

        IEnumerable<JToken> List(string name)
        {
            return _static[name] as JArray ?? new JArray();
        }

        static int N(JToken token, string name)
        {
            return (int?)token[name] ?? 0;
        }

        long Const(string name, long fallback = 0)
        {
            JToken constant = List("constants").FirstOrDefault(c => (string)c["name"] == name);
            return constant == null ? fallback : long.Parse((string)constant["value"]);
        }

        int MaxLives { get { return (int)Const("MAX_LIVES_COUNT", 5); } }

        bool IsAdmin(User u)
        {
            return List("admin_devices").Any(d => (string)d == u.Hwid);
        }

        // State

        User NewUser(string hwid, string lanmezaId)
        {
            var u = new User { Id = _nextUserId++, Hwid = hwid, LanmezaId = lanmezaId };
            Reset(u);
            _users[u.Id] = u;
            return u;
        }

        void Reset(User u)
        {
            u.Gold = (int)Const("REGISTER_GOLD_COUNT");
            u.Lives = (int)Const("REGISTER_LIVES_COUNT", MaxLives);
            u.LivesTimestamp = Now;
            u.SocialExp = 0;
            u.SocialLevel = List("social_exp").Select(s => N(s, "level")).DefaultIfEmpty(1).Min();
            u.PowerUps.Clear();
            u.Levels.Clear();
            u.Tutorials.Clear();
            u.TutorialRewards.Clear();
            u.SocialRewards.Clear();
        }

        // Lives come back one at a time: from n lives to n + 1 takes LIVE_<n+1>_REGENERATION_TIMER seconds, counted from
        // lives_timestamp, which each regained life moves on.
        void Regenerate(User u)
        {
            while (u.Lives < MaxLives)
            {
                long timer = Const("LIVE_" + (u.Lives + 1) + "_REGENERATION_TIMER");
                if (Now < u.LivesTimestamp + timer) return;
                u.LivesTimestamp += timer;
                u.Lives++;
            }
        }

        void AddLives(User u, int lives)
        {
            u.Lives = Math.Min(MaxLives, u.Lives + lives);
            if (u.Lives == MaxLives) u.LivesTimestamp = Now;
        }

        void AddPowerUp(User u, int powerUpId, int count)
        {
            if (powerUpId != 0) u.PowerUps[powerUpId] = (u.PowerUps.TryGetValue(powerUpId, out int held) ? held : 0) + count;
        }

        void Pay(User u, int gold)
        {
            if (u.Gold < gold) throw new Refusal(230, "not enough gold");
            u.Gold -= gold;
        }

        // Social points count within a social level; passing a social_exp step grants its social rewards, and passing the
        // level's last step moves to the next level (if the static data has one) with the points left over.
        List<SocialReward> AddExp(User u, int exp)
        {
            var granted = new List<SocialReward>();
            int from = u.SocialExp;
            u.SocialExp += exp;
            while (true)
            {
                JToken[] steps = List("social_exp").Where(s => N(s, "level") == u.SocialLevel).OrderBy(s => N(s, "exp")).ToArray();
                foreach (JToken step in steps.Where(s => N(s, "exp") > from && N(s, "exp") <= u.SocialExp))
                {
                    foreach (JToken r in List("social_rewards").Where(r => N(r, "social_exp_id") == N(step, "id")))
                    {
                        JToken powerUp = (r["powerup"] as JArray)?.FirstOrDefault();
                        granted.Add(new SocialReward { Id = _nextId++, StaticId = N(r, "id"), Gold = N(r, "reward_gold"), Life = N(r, "reward_life"),
                            PowerUpId = powerUp == null ? 0 : N(powerUp, "powerup_id"), PowerUpCount = powerUp == null ? 0 : N(powerUp, "powerup_count") });
                    }
                }
                if (steps.Length == 0 || u.SocialExp < N(steps[^1], "exp") || !List("social_exp").Any(s => N(s, "level") == u.SocialLevel + 1))
                    break;
                u.SocialExp -= N(steps[^1], "exp");
                u.SocialLevel++;
                from = 0;
            }
            u.SocialRewards.AddRange(granted);
            return granted;
        }

        IEnumerable<User> Playing(User u)
        {
            return u.Friends.Select(f => FindByLanmeza(f.LanmezaId)).Where(f => f != null);
        }

        int Unlocked(User u)
        {
            int level = 1;
            while (u.Levels.TryGetValue(level, out LevelRecord record) && record.Wins > 0) level++;
            int count = List("locations").Sum(l => (l["levels"] as JArray)?.Count ?? 0);
            return count > 0 ? Math.Min(level, count) : level;
        }

        // Replies, with the fields the client reads

        object LoginReply(User u)
        {
            u.AuthKey = Guid.NewGuid().ToString("N");
            return new { timestamp = Now, auth_key = u.AuthKey, gamestate = GameState(u) };
        }

        object GameState(User u)
        {
            return new
            {
                user_model = Model(u),
                user_tutorial = Tutorials(u),
                user_tutorial_rewards = TutorialRewards(u.TutorialRewards),
                user_powerup = PowerUps(u),
                user_level = WonLevels(u),
                user_friends = u.Friends.Select(FriendItem).ToArray(),
                social_gifts = GiftsFor(u),
                social_rewards = u.SocialRewards.Select(SocialRewardItem).ToArray(),
                account_conversion = u.LanmezaId == null ? new object[0] : new object[] { new { user_id = u.Id, lanmeza_id = u.LanmezaId } },
                is_admin = IsAdmin(u) ? 1 : 0
            };
        }

        object PowerUpReply(User u)
        {
            return new { timestamp = Now, user_model = Model(u), user_powerups = PowerUps(u) };
        }

        object SocialReply(User u, Friendship friend, List<SocialReward> rewards)
        {
            return new { timestamp = Now, user_model = Model(u), user_friend_model = FriendItem(friend), social_rewards = rewards.Select(SocialRewardItem).ToArray() };
        }

        static object Model(User u)
        {
            return new
            {
                id = u.Id, lanmeza_id = u.LanmezaId, lives_timestamp = u.LivesTimestamp, gold = u.Gold, lives = u.Lives,
                social_exp = u.SocialExp, social_level = u.SocialLevel, inapps_count = u.InappsCount,
                login_guest_count = u.LoginGuestCount, login_lanmeza_count = u.LoginLanmezaCount
            };
        }

        static object PowerUps(User u)
        {
            return u.PowerUps.Select(p => new { powerup_id = p.Key, count = p.Value }).ToArray();
        }

        static object Tutorials(User u)
        {
            return u.Tutorials.Select(t => new { tutorial_id = t.Key, completion_state = t.Value }).ToArray();
        }

        static object TutorialRewards(IEnumerable<TutorialReward> rewards)
        {
            return rewards.Select(r => new { id = r.Id, tutorial_id = r.TutorialId }).ToArray();
        }

        static object LevelItem(LevelRecord r)
        {
            return new
            {
                level_id = r.LevelId, stars = r.Stars, score = r.Score,
                statistics = new { total_count = r.Total, win_count = r.Wins, lose_count = r.Loses, three_stars_count = r.ThreeStars }
            };
        }

        static object WonLevels(User u)
        {
            return u.Levels.Values.Where(r => r.Wins > 0).Select(LevelItem).ToArray();
        }

        object FriendItem(Friendship f)
        {
            return new
            {
                id = f.Id, friend_user_id = FindByLanmeza(f.LanmezaId)?.Id ?? 0, friend_lanmeza_id = f.LanmezaId,
                gift_timestamp = f.GiftTimestamp, gift_count = f.GiftCount, invite_timestamp = f.InviteTimestamp, invite_count = f.InviteCount
            };
        }

        object GiftsFor(User u)
        {
            return _gifts.Where(g => g.Receiver == u.Id)
                .Select(g => new { id = g.Id, sender_user_model = new { lanmeza_id = _users[g.Sender].LanmezaId ?? string.Empty } }).ToArray();
        }

        static object SocialRewardItem(SocialReward r)
        {
            return new { id = r.Id, social_reward_id = r.StaticId, gold = r.Gold, life = r.Life, powerup_id = r.PowerUpId, powerup_count = r.PowerUpCount };
        }
    }
}
