/*
 * Game-facing store over SQLDataService that keeps the player, settings, description, level
 * results, tutorials, rewards, purchases and level targets in local SQLite tables. Initialize must
 * run before any other call: it builds the SQLEncode used for player rows, opens the database and
 * creates the eight tables if they are absent. Release drops both references, so later calls fail
 * until Initialize runs again. Single-record tables use primary key 0, and writes check for an
 * existing row to choose between update and insert, so the first save creates the row.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using Application = UnityEngine.Application;
using Modules.App.Data.Levels;
using Modules.App.Services.Base;
using Modules.App.Services.SQLite.Wrap;
using m3core.v3.game;
using m3core.v3.impl;
using Newtonsoft.Json;
using SQLite4Unity3d;

namespace Modules.App.Services.SQLite
{
    public class SQLGameService : ServiceBase
    {
        /// <summary>
        /// File names passed to SQLDataService, which looks for them in persistentDataPath and the
        /// packaged assets. InitializeConnection uses PROD_DB_URL_CONNECTION, and the other name
        /// can only be used through Initialize.
        /// </summary>
        public const string PROD_DB_URL_CONNECTION = "data.sqlite";
        public const string WORK_DB_URL_CONNECTION = "dev_data.sqlite";
        
        private SQLDataService _sqService;        
        private SQLEncode _sqlEncode;
        /// <summary>
        /// Key bytes for SQLEncode. Encoded player rows read back correctly only with the same key.
        /// </summary>
        private readonly byte[] Key = Encoding.ASCII.GetBytes("ENCRYPTION_KEY_PLACEHOLDER");

        public SQLGameService()
        {
        }

        public void InitializeConnection()
        {
            Initialize(PROD_DB_URL_CONNECTION);
        }

        public void Initialize(string nameData)
        {
            // The encoder is built first, so it exists before any player row is read or written.
            _sqlEncode = new SQLEncode(Key);
           
            _sqService = new SQLDataService(nameData);
            // CreateTable runs for all eight types on each start. For a table that already exists,
            // SQLite-net keeps its rows and only adds missing columns.
            _sqService.CreateTable<SqlPlayer>();
            _sqService.CreateTable<SqlTarget>();
            _sqService.CreateTable<SqlSetting>();
            _sqService.CreateTable<SqlLevel>();
            _sqService.CreateTable<SqlDescription>();
            _sqService.CreateTable<SqlTutorialLevel>();
            _sqService.CreateTable<SqlPurchase>();
            _sqService.CreateTable<SqlReward>();
        }

        public override void Release()
        {
            _sqService = null;
            _sqlEncode = null;
        }

        /// <summary>
        /// Rebuilds six tables empty but leaves SqlPlayer and SqlDescription untouched, unlike
        /// ResetAllDataBase.
        /// </summary>
        public void ResetData()
        {
            _sqService.DropTable<SqlTarget>();
            _sqService.DropTable<SqlSetting>();
            _sqService.DropTable<SqlLevel>();
            _sqService.DropTable<SqlTutorialLevel>();
            _sqService.DropTable<SqlPurchase>();
            _sqService.DropTable<SqlReward>();
            
            _sqService.CreateTable<SqlTarget>();
            _sqService.CreateTable<SqlSetting>();
            _sqService.CreateTable<SqlLevel>();
            _sqService.CreateTable<SqlTutorialLevel>();
            _sqService.CreateTable<SqlPurchase>();
            _sqService.CreateTable<SqlReward>();
        }

        /// <summary>
        /// Drops and recreates all eight tables, losing every stored row, including the player and
        /// the description.
        /// </summary>
        public void ResetAllDataBase()
        {
            _sqService.DropTable<SqlPlayer>();
            _sqService.DropTable<SqlTarget>();
            _sqService.DropTable<SqlSetting>();
            _sqService.DropTable<SqlLevel>();
            _sqService.DropTable<SqlDescription>();
            _sqService.DropTable<SqlTutorialLevel>();
            _sqService.DropTable<SqlPurchase>();
            _sqService.DropTable<SqlReward>();
            
            _sqService.CreateTable<SqlPlayer>();
            _sqService.CreateTable<SqlTarget>();
            _sqService.CreateTable<SqlSetting>();
            _sqService.CreateTable<SqlLevel>();
            _sqService.CreateTable<SqlDescription>();
            _sqService.CreateTable<SqlTutorialLevel>();
            _sqService.CreateTable<SqlPurchase>();
            _sqService.CreateTable<SqlReward>();
        }
     
        public SqlDescription GetDescription()
        {
            // Looks up the single description row by key 0. When it is absent, a new default
            // object is inserted and returned.
            var description = _sqService.Find<SqlDescription>(0);
            if (description == null)
            {
                description = new SqlDescription();
                _sqService.Insert(description);
            }
            return description;
        }

        public void SetDescription(SqlDescription description)
        {
            if (description == null)
            {
                return;
            }
        
            // Update returns 0 when no row has this object's key, meaning it was never stored, so
            // the object is inserted instead.
            if (_sqService.Update(description) == 0)
            {
                _sqService.Insert(description);
            }
        }

        #region Player

        public SqlPlayer GetPlayer()
        {
            var result = _sqService.Find<SqlPlayer>(0);
            // A missing row gives null. Otherwise the row goes through SqlPlayer.Decode with the
            // shared encoder before it is returned.
            return result == null ? null : result.Decode(_sqlEncode);
        }

        public void UpdatePlayer(SqlPlayer sqPlayer)
        {
            // Encoding happens before the key-0 check, so whichever of Update or Insert runs
            // writes the encoded form.
            sqPlayer.Encode(_sqlEncode);

            if (_sqService.Find<SqlPlayer>(0) != null)
                _sqService.Update(sqPlayer);
            else
                _sqService.Insert(sqPlayer);
        }
        #endregion
        #region Level
        public SqlLevel SetLevelResult(Level level)
        {
            // Levels are keyed by ConfigNumber. For an existing row the play, win and lose
            // counters are overwritten, but score and stars change only on a strictly higher
            // score. With 1200 stored, a 1000 run keeps 1200 and its stars, while a 1500 run
            // stores 1500 with the new star count.
            var result = _sqService.Find<SqlLevel>(level.ConfigNumber);

            if (result != null)
            {
                result.playedTimes = level.PlayedTimes;
                result.numberOfWins = level.NumberOfWins;
                result.numberOfWinsWith3Stars = level.NumberOfWinsWith3Stars;
                result.numberOfLose = level.NumberOfLose;

                if (result.hightScore < level.Scores)
                {
                    result.hightScore = level.Scores;
                    result.amountStarts = level.AmountStars;
                }

                _sqService.Update(result);
                return result;
            }

            // First result for this level, so every field is copied as it is.
            result = new SqlLevel();
            result.levelId = level.ConfigNumber;
            result.hightScore = level.Scores;
            result.amountStarts = level.AmountStars;
            result.playedTimes = level.PlayedTimes;
            result.numberOfWins = level.NumberOfWins;
            result.numberOfWinsWith3Stars = level.NumberOfWinsWith3Stars;
            result.numberOfLose = level.NumberOfLose;

            _sqService.Insert(result);
            return result;
        }

        public void InsertLevelsResult(Level[] levels)
        {
            var listLevels = new List<SqlLevel>();

            for (var i = 0; i < levels.Length; i++)
            {
                // Levels with no Result are skipped, so they leave no row.
                if (levels[i].Result == null) continue;

                var level = new SqlLevel();
                level.levelId = levels[i].ConfigNumber;
                level.hightScore = levels[i].Scores;
                level.amountStarts = levels[i].AmountStars;
                level.playedTimes = levels[i].PlayedTimes;
                level.numberOfWins = levels[i].NumberOfWins;
                level.numberOfWinsWith3Stars = levels[i].NumberOfWinsWith3Stars;
                level.numberOfLose = levels[i].NumberOfLose;

                listLevels.Add(level);
            }

            _sqService.DeleteAll<SqlLevel>();
            // listLevels.ToArray() is a SqlLevel[], so this calls the overload below rather than
            // itself. That overload clears the table again before the bulk insert.
            InsertLevelsResult(listLevels.ToArray());
        }
        
        public void InsertLevelsResult(SqlLevel[] levels)
        {
            // Replaces the whole table, so rows for levels missing from the array are gone
            // afterwards.
            _sqService.DeleteAll<SqlLevel>();
            _sqService.InsertAll(levels);
        }
        
        public SqlLevel GetLevelResult(int numberLevel)
        {
            // Null when the level has no stored result.
            var result = _sqService.Find<SqlLevel>(numberLevel);
            return result;
        }

        public void DeleteLevelResult(int numberLevel)
        {
            _sqService.Delete<SqlLevel>(numberLevel);
        }

        public void DeleteAllLevelResults()
        {
            _sqService.DeleteAll<SqlLevel>();
        }

        public List<SqlLevel> GetAllLevelResults()
        {
            return _sqService.GetFromTable<SqlLevel>().ToList();
        }

        #endregion

        #region Setting

        public SqlSetting GetSetting()
        {
            // Null until UpdateSetting has stored a row with key 0.
            return _sqService.Find<SqlSetting>(0);
        }

        public void UpdateSetting(SqlSetting sqlSetting)
        {
            // Updates when a key-0 row exists and inserts otherwise.
            if (_sqService.Find<SqlSetting>(0) != null)
                _sqService.Update(sqlSetting);
            else
                _sqService.Insert(sqlSetting);
        }

        #endregion Setting

        #region Tutorial
        public bool HasTutorialId(int id)
        {
            // Checks by the primary key id.
            var tutLevel = _sqService.Find<SqlTutorialLevel>(id);
            return tutLevel != null;
        }

        public bool HasTutorialLevel(int numberLevel)
        {
            // Searches the numberLevel column instead of the key, so several tutorial ids may
            // share a level, and any one of them makes this true.
            var tutLevel = _sqService.GetFromTableFirsOrDefault<SqlTutorialLevel>(x => x.numberLevel == numberLevel);
            return tutLevel != null;
        }

        public void SetTutorialCompleted(int id, int numberLevel)
        {
            // An id that is already recorded is left alone, so a second call inserts no duplicate.
            if (HasTutorialId(id)) return;

            var tutLevel = new SqlTutorialLevel();
            tutLevel.id = id;
            tutLevel.numberLevel = numberLevel;

            _sqService.Insert(tutLevel);
        }

       
        public List<SqlTutorialLevel> GetAllTutorials()
        {
            return _sqService.GetFromTable<SqlTutorialLevel>().ToList();
        }
        
        public void DeleteAllTutorialsResult()
        {
            _sqService.DeleteAll<SqlTutorialLevel>();
        }
        #endregion

        #region Reward
        public bool HasReward(int rewardId)
        {
            // True when at least one row carries this reward id.
            var reward = _sqService.GetFromTableFirsOrDefault<SqlReward>(x => x.rewardId == rewardId);
            return reward != null;
        }
        public int CountReward(int rewardId)
        {
            // Counts rows rather than reading a stored number, because SetReward adds a row per
            // call: three calls for id 5 make CountReward(5) return 3.
            var rewards = _sqService.GetFromTable<SqlReward>(x => x.rewardId == rewardId).ToList();
            return rewards.Count();
        }
        public bool SetReward(int rewardId)
        {
            // Inserts a new row on every call with no duplicate check, and the return value is
            // always true.
            var reward = new SqlReward();
            reward.rewardId = rewardId;
           _sqService.Insert(reward);
           return true;
        }

        #endregion Reward

        #region Complexity

        public Target GetTarget(int numberLevel)
        {
            var target = _sqService.Find<SqlTarget>(numberLevel);
            // A stored target takes priority. Without a row, the target is loaded from resources
            // through LoaderLevelDataFromResource.
            return target != null ? target.GetTarget() : LoaderLevelDataFromResource.LoadTarget(numberLevel);
        }

        #endregion

        #region Purchase
        public void AddPurchase(string purchaseId)
        {
            // Loads the stored counter, or starts a new record for this id.
            var purchase = _sqService.Find<SqlPurchase>(purchaseId) ?? new SqlPurchase {purchaseId = purchaseId};

            // Counts how many times this id was bought, so a stored 2 becomes 3.
            purchase.madePurchased += 1;

            // For a record not yet stored, Update touches 0 rows, which triggers the Insert.
            if (_sqService.Update(purchase) == 0)
            {
                _sqService.Insert(purchase);
            }
        }

        public SqlPurchase GetPurchase(string purchaseId)
        {
            // Null if this id was never added.
            return _sqService.Find<SqlPurchase>(purchaseId);
        }

        public List<SqlPurchase> GetAllPurchases()
        {
            return _sqService.GetFromTable<SqlPurchase>().ToList();
        }

        #endregion
    }
}
