/*
 * Debug cheats that overwrite the current player's lives, coins, social stats, power-ups and level
 * progress by sending Cheat_ requests through the server commands. Success callbacks dispatch the
 * matching change signals, and the level operations also re-sync the lobby panels with the hard
 * tutorial state. Most operations compute the target value from the locally held player, issue the
 * request with success and failure callbacks, and save the local player immediately.
 * IsCheatsAvailable is a gate that callers can check; the methods here do not call it. Power-up
 * allowance toggles change only local data and save it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Utils;
using Modules.App.Controller.Commands.Base;
using Modules.App.Data.Levels;
using Modules.App.Data.Powerups;
using Modules.App.Data.Settings;
using Modules.App.Data.Settings.Configuration.Testing;
using Modules.App.Data.Settings.Environment;
using Modules.App.Data.Tutorial;
using Modules.App.Data.Users;
using Modules.App.Services.Network.Data;

namespace Modules.App.Controller.Commands
{
    public class CheatsCommands : CommandsBase
    {
        #region Construct

        public CheatsCommands()
        {
            
        }

        #endregion
        
        #region Fields
        /// <summary>
        /// Read afresh on every access, so callbacks see whichever player object is current when
        /// they run.
        /// </summary>
        private Player _currentPlayer
        {
            get { return _appInject.PlayerModel.CurrentPlayer; }
        }

        #endregion

        #region Methods
        private void DebugLog(string log)
        {
            DebugUtils.Log(log,DebugGroup.Cheats);
        }
        
        public bool IsCheatsAvailable()
        {
            AppSettings appSettings               = _appInject.AppModel.Settings;
            BuildEnvironment environment          = appSettings.BuildEnvironment;
            TestingConfiguration configuration    = environment.TestingConfiguration;
            Player player                         = _appInject.PlayerModel.CurrentPlayer;
            
            // All three must hold: cheats are enabled in the build's testing configuration, there
            // is a current player, and that player is flagged as a tester.
            return configuration.IsCheatsEnabled && player != null && player.isTester;
        }

        #region Lifes

        public void AddLifes(int numberLifes = 1)
        {
            // Lives are capped at 5. At the cap nothing is sent; otherwise the sum is clamped,
            // e.g. 3 lives plus 4 sends 5.
            if (_currentPlayer.Lifes == 5)
            {
                return;
            }
            
            int newLifes = _currentPlayer.Lifes + numberLifes;
            
            _appInject.ServerCommands.Cheat_SetLifes(newLifes < 5 ? newLifes : 5, () =>
            {
                // Dispatches the player's Lifes as it stands when the callback runs; this method
                // itself never writes Lifes locally.
                _appInject.PlayerLifesChangedSignal.Dispatch(_currentPlayer.Lifes);
            }, (errorCode) =>
            {
                DebugLog("Add lifes failed: " + errorCode);
            });

            // Runs right after the request is issued rather than inside a callback, so the local
            // save happens whether the request later succeeds or fails.
            _appInject.PlayerCommands.SaveLocalPlayer(true);
        }
        
        public void RemoveLifes(int numberLifes = 1)
        {
            // Clamped at zero, e.g. 2 lives minus 3 sends 0. With no lives, nothing is sent or
            // saved.
            if (_currentPlayer.Lifes == 0)
            {
                return;
            }
            
            int newLifes = _currentPlayer.Lifes - numberLifes;
            
            _appInject.ServerCommands.Cheat_SetLifes(newLifes > 0 ? newLifes : 0, () =>
            {
                _appInject.PlayerLifesChangedSignal.Dispatch(_currentPlayer.Lifes);
            }, (errorCode) =>
            {
                DebugLog("Remove lifes failed: " + errorCode);
            });
            
            _appInject.PlayerCommands.SaveLocalPlayer(true);
        }
        
        public void ResetAllLifes()
        {
            // Returns early without saving when lives are already 0.
            if (_currentPlayer.Lifes == 0)
            {
                return;
            }
            
            int newLifes = 0;
            
            _appInject.ServerCommands.Cheat_SetLifes(newLifes, () =>
            {
                _appInject.PlayerLifesChangedSignal.Dispatch(_currentPlayer.Lifes);
            }, (errorCode) =>
            {
                DebugLog("Reset lifes failed: " + errorCode);
            });
            
            _appInject.PlayerCommands.SaveLocalPlayer(true);
        }
        #endregion

        #region Gold
        
        public void AddCoins(int numberCoins)
        {
            // There is no upper cap; the request carries the current coin count plus numberCoins.
            _appInject.ServerCommands.Cheat_SetCoins(_currentPlayer.Coins + numberCoins,() =>
            {
                _appInject.PlayerCoinsChangedSignal.Dispatch(_currentPlayer.Coins);
            }, (errorCode) =>
            {
                DebugLog("Add coins failed: " + errorCode);
            });
            
            _appInject.PlayerCommands.SaveLocalPlayer(true);
        }
        
        public void RemoveCoins(int numberCoins)
        {
            if (_currentPlayer.Coins == 0)
            {
                return;
            }

            // Clamped at zero before sending, e.g. 30 coins minus 50 sends 0.
            int newCoins = _currentPlayer.Coins - numberCoins;
            
            _appInject.ServerCommands.Cheat_SetCoins(newCoins > 0 ? newCoins : 0, () =>
            {
                _appInject.PlayerCoinsChangedSignal.Dispatch(_currentPlayer.Coins);
            }, (errorCode) => 
            {
                DebugLog("Remove coins failed: " + errorCode);
            });

            _appInject.PlayerCommands.SaveLocalPlayer(true);
        }
        
        public void ResetAllCoins()
        {
            if (_currentPlayer.Coins == 0)
            {
                return;
            }
            
            _appInject.ServerCommands.Cheat_SetCoins(0, () =>
            {
                _appInject.PlayerCoinsChangedSignal.Dispatch(_currentPlayer.Coins);
            }, (errorCode) =>
            {
                DebugLog("Reset coins failed: " + errorCode);
            });
            
            _appInject.PlayerCommands.SaveLocalPlayer(true);
        }
        #endregion

        #region SocialPoints

        public void AddSocialPoint(int numberPoints)
        {
            // This snapshot is taken before SocialCommands changes the local stats, so the failure
            // callback can restore level and points.
            int previouseSocialPoint = _currentPlayer.SocialPoints;
            int previouseSocialLevel = _currentPlayer.SocialLevel;
            
            // Unlike the other cheats, this updates the local player first (points added, level-up
            // checked) and sends the resulting values to the server afterwards.
            _appInject.SocialCommands.AddSocialPoint(numberPoints);
            _appInject.SocialCommands.CheckSocialLevelUp();
            
            int newSocialSubLevel = GetCurrentSocialSubLevel(_currentPlayer.SocialLevel, _currentPlayer.SocialPoints);

            DebugLog(string.Format("SP: {0}\n SL: {1}\n SSL: {2}", _currentPlayer.SocialPoints, _currentPlayer.SocialLevel, newSocialSubLevel));   
            
            _appInject.ServerCommands.Cheat_SetSocialStats(_currentPlayer.SocialPoints, _currentPlayer.SocialLevel, newSocialSubLevel,() =>
            {
                _appInject.PlayerSocialPointsChangedSignal.Dispatch(_currentPlayer.SocialPoints);
            }, (errorCode) =>
            {
                DebugLog("Add SP failed: " + errorCode);
                
                // Rolls back the local change on failure. The other social cheats do not write
                // locally here, so they have nothing to roll back.
                _appInject.SocialCommands.SetSocialData(previouseSocialLevel, previouseSocialPoint);
            });

            _appInject.PlayerCommands.SaveLocalPlayer(true);
        }
        
        public void RemoveSocialPoint(int numberPoints)
        {
            if (_currentPlayer.SocialPoints == 0)
            {
                return;
            }

            int newSocialPoints = _currentPlayer.SocialPoints - numberPoints;
            // The sublevel is computed from the difference before clamping, while the points sent
            // are clamped at zero. For example, 30 SP minus 50 sends 0 points with the sublevel
            // computed for -20.
            int newSocialSubLevel = GetCurrentSocialSubLevel(_currentPlayer.SocialLevel, newSocialPoints);
            
            _appInject.ServerCommands.Cheat_SetSocialStats(newSocialPoints > 0 ? newSocialPoints : 0, _currentPlayer.SocialLevel, newSocialSubLevel, () =>
            {
                _appInject.PlayerSocialPointsChangedSignal.Dispatch(_currentPlayer.SocialPoints);
            }, (errorCode) =>
            {
                DebugLog("Remove SP failed: " + errorCode);
            });
            
            _appInject.PlayerCommands.SaveLocalPlayer(true);
        }
        
        public void ResetAllSocialPoint()
        {
            if (_currentPlayer.SocialPoints == 0)
            {
                return;
            }
            
            // Keeps the current social level and sends sublevel 1, the value
            // GetCurrentSocialSubLevel returns when no threshold is reached.
            _appInject.ServerCommands.Cheat_SetSocialStats(0, _currentPlayer.SocialLevel, 1,() =>
            {
                _appInject.PlayerSocialPointsChangedSignal.Dispatch(_currentPlayer.SocialPoints);
            }, (errorCode) =>
            {
                DebugLog("Reset SP failed: " + errorCode);
            });

            _appInject.PlayerCommands.SaveLocalPlayer(true);
        }

        #endregion

        #region Power Ups
        public void AddPowerUps(int numbers)
        {
            // Requires PowerUpType to contain None; otherwise IndexOf returns -1 and RemoveAt
            // throws ArgumentOutOfRangeException.
            List<PowerUpType> powerupTypes = new List<PowerUpType>((PowerUpType[])Enum.GetValues(typeof(PowerUpType)));
            
            powerupTypes.RemoveAt(powerupTypes.IndexOf(PowerUpType.None));
            
            List<PowerUp> powerups = new List<PowerUp>();
            
            for (int i = 0, c = powerupTypes.Count; i < c; i++)
            {
                PowerUpType powerUpType = powerupTypes[i];
                
                // Only allowed types are sent, each set to its current amount plus numbers, e.g. 2
                // held plus 3 sends 5.
                if (_appInject.PowerupsCommands.IsAllowedPowerUp(powerUpType))
                {
                    powerups.Add(new PowerUp
                    {
                        Type = powerUpType, 
                        Amount = _appInject.PowerupsCommands.GetAmountPowerUp(powerUpType) + numbers
                    });
                }
            }
            
            _appInject.ServerCommands.Cheat_SetPowerups(powerups.ToArray(), () =>
            {
                for (int i = 0, c = powerupTypes.Count; i < c; i++)
                {
                    PowerUpType powerUpType = powerupTypes[i];
                    
                    // Allowance is re-checked when the callback runs, and the signal reads its
                    // amount from GetFullAmountPowerUp rather than from the request.
                    if (_appInject.PowerupsCommands.IsAllowedPowerUp(powerUpType))
                    {
                        _appInject.PlayerPowerupsChangedSignal.Dispatch(powerupTypes[i], _appInject.PowerupsCommands.GetFullAmountPowerUp(powerUpType));
                    }
                }
            }, (errorCode) =>
            {
                DebugLog("Add powerups failed: " + errorCode);
            });
            
            _appInject.PlayerCommands.SaveLocalPlayer(true);
        }
        
        public void ResetAllPowerUps()
        {
            List<PowerUpType> powerupTypes = new List<PowerUpType>((PowerUpType[])Enum.GetValues(typeof(PowerUpType)));
            
            powerupTypes.RemoveAt(powerupTypes.IndexOf(PowerUpType.None));
            
            List<PowerUp> powerups = new List<PowerUp>();
            
            for (int i = 0, c = powerupTypes.Count; i < c; i++)
            {
                PowerUpType powerUpType = powerupTypes[i];
                
                // Uses the same type list and allowance filter as AddPowerUps, with every amount
                // set to 0.
                if (_appInject.PowerupsCommands.IsAllowedPowerUp(powerUpType))
                {
                    powerups.Add(new PowerUp
                    {
                        Type = powerUpType,
                        Amount = 0
                    });
                }
            }
            
            _appInject.ServerCommands.Cheat_SetPowerups(powerups.ToArray(), () =>
            {
                for (int i = 0, c = powerupTypes.Count; i < c; i++)
                {
                    PowerUpType powerUpType = powerupTypes[i];
                    
                    if (_appInject.PowerupsCommands.IsAllowedPowerUp(powerUpType))
                    {
                        _appInject.PlayerPowerupsChangedSignal.Dispatch(powerupTypes[i], 0);
                    }
                }
            }, (errorCode) =>
            {
                DebugLog("Reset powerups failed: " + errorCode);
            });
            
            _appInject.PlayerCommands.SaveLocalPlayer(true);
        }
        #endregion
        
        #region Levels

        public void UnlockNextLevel()
        {
            // Requests entries for the first LastUnlockedLevel levels, all marked complete; e.g.
            // LastUnlockedLevel 4 produces entries for Levels[0] to Levels[3].
            int lastLevelNumber = _appInject.PlayerModel.CurrentPlayer.LastUnlockedLevel;
  
            LevelItem[] levelItems = CreateLevelsProgress(lastLevelNumber);

            // Null means target data could not be loaded for some uncompleted level, so nothing is
            // sent.
            if (levelItems == null)
            {
                return;
            }
            
            _appInject.ServerCommands.Cheat_SetLevelsProgress(levelItems, () =>
            {
                // Here the save and UI refresh wait for the server's success callback, unlike the
                // resource cheats.
                _appInject.PlayerCommands.SaveLocalPlayer(true);
                CheckHardTutorial();
          
                _appInject.PlayerUpdateLevelsSignal.Dispatch();
            }, (errorCode) =>
            {
                DebugLog("Levels unlocking failed: " + errorCode);
            });
        }
        
        public void UnlockAllLevels()
        {
            // Covers every level in the model, so each one is marked complete.
            LevelItem[] levelItems = CreateLevelsProgress(_appInject.LevelModel.NumberLevels);
            
            if (levelItems == null)
            {
                return;
            }
            
            _appInject.ServerCommands.Cheat_SetLevelsProgress(levelItems, () =>
            {
                _appInject.PlayerCommands.SaveLocalPlayer(true);
                CheckHardTutorial();
                
                _appInject.PlayerUpdateLevelsSignal.Dispatch();
            }, (errorCode) =>
            {
                DebugLog("Levels unlocking failed: " + errorCode);
            });
        }
        
        public void ResetCurrentLevel()
        {
            int lastLevelNumber = _appInject.PlayerModel.CurrentPlayer.LastUnlockedLevel;

            if (lastLevelNumber == 1)
            {
                return;
            }
            
            // Index is the number of entries kept complete: LastUnlockedLevel 5 gives 3 entries
            // for Levels[0] to Levels[2]. At 2 the index is 0, which switches to reset and sends
            // one zeroed entry, the same as ResetAllLevels. Values below 1 give a negative index,
            // and nothing happens.
            int lastLevelIndex  = lastLevelNumber - 2;

            if (lastLevelIndex >= 0)
            {
                LevelItem[] levelItems = CreateLevelsProgress(lastLevelIndex, lastLevelIndex == 0);

                if (levelItems == null)
                {
                    return;
                }
                
                _appInject.ServerCommands.Cheat_SetLevelsProgress(levelItems, () =>
                {
                    _appInject.PlayerCommands.SaveLocalPlayer(true);
                    CheckHardTutorial();
                
                    _appInject.PlayerUpdateLevelsSignal.Dispatch();
                }, (errorCode) =>
                {
                    DebugLog("Levels unlocking failed: " + errorCode);
                });
            }
        }
        
        public void ResetAllLevels()
        {
            // isReset forces a single entry for Levels[0] with zero score, stars and completion
            // state.
            LevelItem[] levelItems = CreateLevelsProgress(1, true);
            
            if (levelItems == null)
            {
                return;
            }
            
            _appInject.ServerCommands.Cheat_SetLevelsProgress(levelItems, () =>
            {
                _appInject.PlayerCommands.SaveLocalPlayer(true);
                CheckHardTutorial();
                
                _appInject.PlayerUpdateLevelsSignal.Dispatch();
            }, (errorCode) =>
            {
                DebugLog("Levels reset failed: " + errorCode);
            });
        }
        #endregion

        #region Tutorial

        public void ResetProgress()
        {
            // The server resets everything; on success the local player is saved and the lobby UI
            // and level views are refreshed.
            _appInject.ServerCommands.Cheat_ResetProgress(() =>
            {
                _appInject.PlayerCommands.SaveLocalPlayer(true);
                CheckHardTutorial();

                _appInject.PlayerUpdateLevelsSignal.Dispatch();

                DebugLog("Progress reset complete");

            }, (errorCode) =>
            {
                DebugLog("Progress reset failed: " + errorCode);
            });
		}
		
        #endregion
        
        #region AllowPowerUps
        
        public void ChangeAllowedPowerUpRemoveOne()
        {
            ChangeAllowedPowerUp(PowerUpType.RemoveOne);
        }
        
        public void ChangeAllowedPowerUpRemoveLine()
        {
            ChangeAllowedPowerUp(PowerUpType.RemoveLine);
        }

        public void ChangeAllowedPowerUpSwap()
        {
            ChangeAllowedPowerUp(PowerUpType.SwapTwo);
        }
        
        public void ChangeAllowedPowerUpRemoveRect3x3()
        {
            ChangeAllowedPowerUp(PowerUpType.Remove3Area3x3);
        }
        
        public void ChangeAllowedPowerUpShuffle()
        {
            ChangeAllowedPowerUp(PowerUpType.Shuffle);
        }
        
        #endregion
        
        private int GetCurrentSocialSubLevel(int currentLevel, int currentSP)
        {
            int result = 1;
            
            int[] levelData = _appInject.SocialCommands.GetSocialLevel(currentLevel);

            // Scans thresholds in array order and stops at the first one above currentSP; passing
            // k thresholds yields sublevel k+1. Example: thresholds [100, 250, 400] with 260 SP
            // pass the first two, giving 3; 50 SP passes none and stays at 1.
            for (int i = 0; i < levelData.Length; i++)
            {
                if (levelData[i] <= currentSP)
                {
                    result = i + 2; // подуровень 1 начинается с заранее пройденной проверки
                }
                else
                {
                    break;
                }
            }
            
            return result;
        }

        private LevelItem[] CreateLevelsProgress(int lastLevelNumber, bool isReset = false)
        {
            // A reset ignores the requested count and produces exactly one zeroed entry.
            if (isReset)
            {
                lastLevelNumber = 1;
            }
            
            // Entries are taken from LevelModel.Levels by position, so the count must not exceed
            // the number of loaded levels.
            LevelItem[] levelItems = new LevelItem[lastLevelNumber];

            for (int i = 0, c = levelItems.Length; i < c; i++)
            {
                Level level        = _appInject.LevelModel.Levels[i];
                int levelNumber    = level.Number;

                //create level data
                levelItems[i] = new LevelItem();
                
                int scores;
                int stars;
                int levelCompleteState;

                if (isReset)
                {
                    scores             = 0;
                    stars              = 0;
                    levelCompleteState = 0;
                }
                else
                {
                    // Every non-reset entry is written with the goal-reached completion state,
                    // whether or not the player finished that level.
                    levelCompleteState = ConstantStatic.LevelCompletionStatGoalReached;

                    if (level.IsCompleted)
                    {
                        // Completed levels keep their recorded score and stars.
                        LevelResult levelResult = level.Result;
                        scores = levelResult.Scores;
                        stars  = levelResult.AmountStars;
                    }
                    else
                    {
                        // Uncompleted levels get three stars and the score from stars[2] in the
                        // level's target data. A single missing target makes the whole method
                        // return null.
                        m3core.v3.impl.Target targetData = m3core.v3.game.LoaderLevelDataFromResource.LoadTarget(levelNumber);
                        if (targetData == null)
                        {
                            return null;
                        }
                        scores = targetData.stars[2].numberPoints;
                        stars  = 3;
                    }
                }

                // id is the zero-based position in the array, while level_id is the level's own
                // Number; moves are always sent as 0.
                levelItems[i].id               = i;
                levelItems[i].level_id         = levelNumber;
                levelItems[i].score            = scores;
                levelItems[i].stars            = stars;
                levelItems[i].moves            = 0;
                levelItems[i].completion_state = levelCompleteState;
            }
            
            return levelItems;
        }

        private void CheckHardTutorial()
        {
            // The resources, settings and social panels are shown only once the hard tutorial
            // category is complete and are hidden otherwise, so the lobby matches the progress the
            // cheat wrote.
            bool isCompleted = _appInject.TutorialCommands.IsTutorialCompleteByCategory(TutorialCategoryType.Hard);
            
            if (isCompleted)
            {
                _appInject.UIService.ResourcesPanel.SetupPanels(true, true, true);
                _appInject.UIService.Show(_appInject.UIService.ResourcesPanel);
                _appInject.UIService.LobbyWindow.SetSettingsPanelActive(true);
                _appInject.UIService.LobbyWindow.SetSocialPanelActive(true);
            }
            else
            {
                _appInject.UIService.Hide(_appInject.UIService.ResourcesPanel);
                _appInject.UIService.LobbyWindow.SetSettingsPanelActive(false);
                _appInject.UIService.LobbyWindow.SetSocialPanelActive(false);
            }
            
            // The gifts counter is refreshed in both branches.
            _appInject.UIService.LobbyWindow.SetMessagesCount(_appInject.GiftsModel.IncomingGiftsCount);
        }

        private void ChangeAllowedPowerUp(PowerUpType type)
        {
            // Flips the allowance for one type and saves locally; no server request is made.
            bool allowed = _appInject.PowerupsCommands.IsAllowedPowerUp(type);
            
            _appInject.PowerupsCommands.SetAllowedPowerUp(type, !allowed);
            
            _appInject.PlayerCommands.SaveLocalPlayer(true);
        }
        
        #endregion
    }
}
