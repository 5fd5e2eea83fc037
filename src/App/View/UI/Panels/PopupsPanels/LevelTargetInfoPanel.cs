/*
 * Popup content that shows either a pre-level goal panel or an after-level result panel, chosen by
 * the popup type passed to Setup. It forwards each call to the child that owns it: goal calls go
 * to the pre-level panel, and message, score and character calls go to the after-level panel.
 * Calls are forwarded whether or not that child is visible.
 */
using Modules.App.View.UI.Base;
using Modules.App.View.UI.Popups;
using UnityEngine;

namespace Modules.App.View.UI.Panels.PopupsPanels
{
    public class LevelTargetInfoPanel : UIViewBase
    {
        [SerializeField]
        private PreLevelPanel _preLevelPanel;

        [SerializeField]
        private AfterLevelPanel _afterLevelPanel;

        public void Setup(LevelTargetPopupType targetLevelPopupType)
        {
            // PreLevel shows the goal panel. Any other value except the enum's default shows the
            // result panel. The default value, if it is not PreLevel, leaves visibility unchanged.
            if (targetLevelPopupType == LevelTargetPopupType.PreLevel)
            {
                _preLevelPanel.SetVisible(true);
                _afterLevelPanel.SetVisible(false);
            }
            else if (targetLevelPopupType != default(LevelTargetPopupType))
            {
                _preLevelPanel.SetVisible(false);
                _afterLevelPanel.SetVisible(true);
            }
        }

        public void SetGoalText(string goal)
        {
            _preLevelPanel.SetGoalText(goal);
        }

        public void SetupGoalPanel(GoalPanelType goalPanelType)
        {
            _preLevelPanel.SetupGoalPanel(goalPanelType);
        }

        public void SetupGoalElement(GoalElementType goalElementType, int count, bool isComplete)
        {
            _preLevelPanel.SetupGoalElement(goalElementType, count, isComplete);
        }

        public void SetGoalScoreTextValue(int value)
        {
            _preLevelPanel.SetGoalScoreTextValue(value);
        }

        public void SetMessageText(string message)
        {
            _afterLevelPanel.SetMessageText(message);
        }

        public void SetResultScoreValue(int score)
        {
            _afterLevelPanel.SetResultScoreValue(score);
        }

        public void SetCharacterActive(LevelTargetPopupType levelTargetPopupType)
        {
            _afterLevelPanel.SetCharacterActive(levelTargetPopupType);
        }
    }
}
