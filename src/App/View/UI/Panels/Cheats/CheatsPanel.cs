/*
 * Provides a cheat panel view. Its setters write lives, coins, social points, a version string and
 * a life-restore countdown into Text fields, and each of its buttons raises one parameterless
 * event. Every button goes through a public On…ButtonClicked method that calls a private raiser,
 * and the raiser invokes the matching event only if it has subscribers. The panel changes no game
 * values itself: subscribers decide what each click does and call the setters to refresh the
 * labels. The only state it manages itself is the visibility of its two panel objects.
 */
using System;
using Modules.App.View.UI.Base;
using UnityEngine;
using UnityEngine.UI;

namespace Modules.App.View.UI.Panels.Cheats
{
    public class CheatsPanel : UIPanelView
    {
        /// <summary>
        /// Display labels, each written only by its matching setter below; the setters dereference
        /// them without a null check, so they must be assigned.
        /// </summary>
        public Text VersionText;
        public Text TimerOfLifes;
        public Text LifesText;
        public Text CoinsText;
        public Text SocialPointText;
        /// <summary>
        /// Two alternative views of the cheat area, the full panel and its empty counterpart.
        /// SetVisibleCheats always leaves exactly one of them active, while SetVisibleCheatPanel
        /// can hide both.
        /// </summary>
        public GameObject CheatPanelTransform;
        public GameObject EmptyCheatPanelTransform;

        /// <summary>
        /// Each button has one parameterless event and no event carries an amount, so handlers tell
        /// actions apart only by which event fired, for example Add10CoinsButtonClicked versus
        /// Add100CoinsButtonClicked.
        /// </summary>
        public event Action AddLifeButtonClicked;
        
        public event Action RemoveLifeButtonClicked;

        public event Action ResetAllLifeButtonClicked;

        public event Action Add10CoinsButtonClicked;
        
        public event Action Add100CoinsButtonClicked;
        
        public event Action Remove10CoinsButtonClicked;
        
        public event Action Remove100CoinsButtonClicked;

        public event Action ResetAllCoinsButtonClicked;

        public event Action Add10SPButtonClicked;
        
        public event Action Remove10SPButtonClicked;

        public event Action ResetAllSPButtonClicked;

        public event Action UnlockNextLevelButtonClicked;
        
        public event Action UnlockAllLevelsButtonClicked;
        
        public event Action ResetCurrentLevelButtonClicked;
        
        public event Action ResetAllLevelsButtonClicked;

        public event Action ResetProgressButtonClicked;

        public event Action Add3PowerUpsButtonClicked;

        public event Action ResetAllPowerUpsButtonClicked;

        public event Action OpenCheatPanelButtonClicked;

        public event Action CloseCheatPanelButtonClicked;

        public event Action ToggleSystemInfoPanelButtonClicked;

        public event Action ChangeAllowedPowerUpRemoveOneClicked;

        public event Action ChangeAllowedPowerUpRemoveLineClicked;

        public event Action ChangeAllowedPowerUpSwapClicked;

        public event Action ChangeAllowedPowerUpRemoveRect3x3Clicked;

        public event Action ChangeAllowedPowerUpShuffleClicked;

        /// <summary>
        /// True shows the full panel and hides the empty one, and false does the reverse, so
        /// exactly one of the two is active afterwards.
        /// </summary>
        public void SetVisibleCheats(bool state)
        {
            CheatPanelTransform.SetActive(state);
            EmptyCheatPanelTransform.SetActive(!state);
        }

        /// <summary>
        /// False hides both objects, while true shows only the empty panel and keeps the full one
        /// hidden. Within this class, only SetVisibleCheats(true) activates the full panel.
        /// </summary>
        public void SetVisibleCheatPanel(bool state)
        {
            if (!state)
            {
                CheatPanelTransform.SetActive(state);
                EmptyCheatPanelTransform.SetActive(state);
            }
            else
            {
                CheatPanelTransform.SetActive(!state);
                EmptyCheatPanelTransform.SetActive(state);
            }
        }

        public void SetVersion(string version)
        {
            VersionText.text = version;
        }

        /// <summary>
        /// Concatenating with string.Empty turns the int into its decimal text, so 7 shows as "7"
        /// and a negative value keeps its minus sign; the coin and social point setters work the
        /// same way.
        /// </summary>
        public void SetLifesCount(int value)
        {
            LifesText.text = value + string.Empty;
        }

        public void SetCoinsCount(int value)
        {
            CoinsText.text = value + string.Empty;
        }

        public void SetSocialPointsCount(int value)
        {
            SocialPointText.text = value + string.Empty;
        }

        /// <summary>
        /// Shows only the minutes and seconds of the value, two digits each, with the culture's
        /// time separator between spaces, so 1:04:07 shows as "04 : 07" where the separator is a
        /// colon. Hours and the date are dropped, so the countdown reads correctly only for times
        /// under one hour.
        /// </summary>
        public void SetNextLifeRestoringTime(DateTime timer)
        {
            TimerOfLifes.text = $"{timer:mm : ss}";
        }

        /// <summary>
        /// Each public entry point only calls its private raiser. To change what a click does,
        /// change the raiser or the event's subscribers, not this method.
        /// </summary>
        public void OnAddLifeButtonClicked()
        {
            OnAddLifeClicked();
        }
        
        public void OnRemoveLifeButtonClicked()
        {
            OnRemoveLifeClicked();
        }

        public void OnResetAllLifeButtonClicked()
        {
            OnResetAllLifesClicked();
        }

        public void OnAdd10CoinsButtonClicked()
        {
            OnAdd10CoinsClicked();
        }
        
        public void OnAdd100CoinsButtonClicked()
        {
            OnAdd100CoinsClicked();
        }

        public void OnRemove10CoinsButtonClicked()
        {
            OnRemove10CoinsClicked();
        }
        
        public void OnRemove100CoinsButtonClicked()
        {
            OnRemove100CoinsClicked();
        }

        public void OnResetAllCoinsButtonClicked()
        {
            OnResetAllCoinsClicked();
        }

        public void OnAdd10SPButtonClicked()
        {
            OnAdd10SPClicked();
        }

        public void OnRemove10SPButtonClicked()
        {
            OnRemove10SPClicked();
        }

        public void OnResetAllSPButtonClicked()
        {
            OnResetAllSPClicked();
        }
        
        public void OnUnlockNextLevelButtonClicked()
        {
            OnUnlockNextLevelClicked();
        }

        public void OnUnlockAllLevelsButtonClicked()
        {
            OnUnlockAllLevelsClicked();
        }

        public void OnResetCurrentLevelButtonClicked()
        {
            OnResetCurrentLevelClicked();
        }

        public void OnResetAllLevelsButtonClicked()
        {
            OnResetAllLevelsClicked();
        }

        public void OnResetProgressButtonClicked()
        {
            OnResetProgressClicked();
        }

        public void OnAdd3PowerUpsButtonClickde()
        {
            OnAdd3PowerUpsClicked();
        }

        public void OnResetAllPowerUpsButtonClickde()
        {
            OnResetAllPowerUpsClicked();
        }

        /// <summary>
        /// Opening, closing and the system info toggle only raise events and do not change the
        /// panel's own visibility; a subscriber has to call SetVisibleCheats or
        /// SetVisibleCheatPanel for anything to appear or disappear.
        /// </summary>
        public void OnOpenCheatPanelButtonClicked()
        {
            OnOpenCheatPanelClicked();
        }
        
        public void OnToggleSystemInfoPanelButtonClicked()
        {
            OnToggleSystemInfoPanelClicked();
        }

        public void OnCloseCheatPanelButtonClicked()
        {
            OnCloseCheatPanelClicked();
        }

        /// <summary>
        /// There is one handler per power-up kind, each raising its own ChangeAllowedPowerUp event.
        /// The event carries no on/off value, so the subscriber holds the allowed state.
        /// </summary>
        public void OnPowerUpRemoveOneButtonClicked()
        {
            OnChangeAllowedPowerUpRemoveOneClicked();
        }

        public void OnPowerUpRemoveLineButtonClicked()
        {
            OnChangeAllowedPowerUpRemoveLineClicked();
        }

        public void OnPowerUpSwapButtonClicked()
        {
            OnChangeAllowedPowerUpSwapClicked();
        }

        public void OnPowerUpRemoveRect3x3ButtonClicked()
        {
            OnChangeAllowedPowerUpRemoveRect3x3Clicked();
        }

        public void OnPowerUpShuffleButtonClicked()
        {
            OnChangeAllowedPowerUpShuffleClicked();
        }

        /// <summary>
        /// The null-conditional Invoke makes a click with no subscribers do nothing. With several
        /// subscribers, they run synchronously in the order they subscribed.
        /// </summary>
        private void OnAddLifeClicked()
        {
            AddLifeButtonClicked?.Invoke();
        }
        
        private void OnRemoveLifeClicked()
        {
            RemoveLifeButtonClicked?.Invoke();
        }

        private void OnResetAllLifesClicked()
        {
            ResetAllLifeButtonClicked?.Invoke();
        }

        private void OnAdd10CoinsClicked()
        {
            Add10CoinsButtonClicked?.Invoke();
        }
        
        private void OnAdd100CoinsClicked()
        {
            Add100CoinsButtonClicked?.Invoke();
        }

        private void OnRemove10CoinsClicked()
        {
            Remove10CoinsButtonClicked?.Invoke();
        }
        
        private void OnRemove100CoinsClicked()
        {
            Remove100CoinsButtonClicked?.Invoke();
        }

        private void OnResetAllCoinsClicked()
        {
            ResetAllCoinsButtonClicked?.Invoke();
        }
        
        private void OnAdd10SPClicked()
        {
            Add10SPButtonClicked?.Invoke();
        }

        private void OnRemove10SPClicked()
        {
            Remove10SPButtonClicked?.Invoke();
        }

        private void OnResetAllSPClicked()
        {
            ResetAllSPButtonClicked?.Invoke();
        }
        
        private void OnUnlockNextLevelClicked()
        {
            UnlockNextLevelButtonClicked?.Invoke();
        }

        private void OnUnlockAllLevelsClicked()
        {
            UnlockAllLevelsButtonClicked?.Invoke();
        }

        private void OnResetCurrentLevelClicked()
        {
            ResetCurrentLevelButtonClicked?.Invoke();
        }

        private void OnResetAllLevelsClicked()
        {
            ResetAllLevelsButtonClicked?.Invoke();
        }

        private void OnResetProgressClicked()
        {
            ResetProgressButtonClicked?.Invoke();
        }

        private void OnAdd3PowerUpsClicked()
        {
            Add3PowerUpsButtonClicked?.Invoke();
        }

        private void OnResetAllPowerUpsClicked()
        {
            ResetAllPowerUpsButtonClicked?.Invoke();
        }

        private void OnOpenCheatPanelClicked()
        {
            OpenCheatPanelButtonClicked?.Invoke();
        }
        
        private void OnToggleSystemInfoPanelClicked()
        {
            ToggleSystemInfoPanelButtonClicked?.Invoke();
        }

        private void OnCloseCheatPanelClicked()
        {
            CloseCheatPanelButtonClicked?.Invoke();
        }

        private void OnChangeAllowedPowerUpRemoveOneClicked()
        {
            ChangeAllowedPowerUpRemoveOneClicked?.Invoke();
        }

        private void OnChangeAllowedPowerUpRemoveLineClicked()
        {
            ChangeAllowedPowerUpRemoveLineClicked?.Invoke();
        }

        private void OnChangeAllowedPowerUpSwapClicked()
        {
            ChangeAllowedPowerUpSwapClicked?.Invoke();
        }

        private void OnChangeAllowedPowerUpRemoveRect3x3Clicked()
        {
            ChangeAllowedPowerUpRemoveRect3x3Clicked?.Invoke();
        }

        private void OnChangeAllowedPowerUpShuffleClicked()
        {
            ChangeAllowedPowerUpShuffleClicked?.Invoke();
        }
    }
}
