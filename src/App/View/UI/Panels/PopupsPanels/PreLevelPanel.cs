/*
 * Pre-level view that shows the goal text itself. It passes the goal layout, element counts and
 * target score straight to its GoalPanel.
 */
using Modules.App.View.UI.Base;
using UnityEngine;
using UnityEngine.UI;

namespace Modules.App.View.UI.Panels.PopupsPanels
{
    public class PreLevelPanel : UIViewBase
    {
        [SerializeField]
        private Text _goalText;

        [SerializeField]
        private GoalPanel _goalPanel;

        public void SetGoalText(string goal)
        {
            _goalText.text = goal;
        }

        public void SetupGoalPanel(GoalPanelType goalPanelType)
        {
            _goalPanel.Setup(goalPanelType);
        }

        public void SetupGoalElement(GoalElementType goalElementType, int count, bool isComplete)
        {
            _goalPanel.SetupGoalElement(goalElementType, count, isComplete);
        }

        public void SetGoalScoreTextValue(int value)
        {
            _goalPanel.SetGoalScoreTextValue(value);
        }
    }
}
