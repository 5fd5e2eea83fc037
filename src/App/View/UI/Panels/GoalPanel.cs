/*
 * Switches the goal display between a score goal and an element goals view, and passes each goal
 * update to the sub-panel that handles it. Setup must run first, because it picks the visible
 * sub-panel and hides every element goal. The forwarding methods do not check the chosen type, so
 * an element update still reaches the elements panel even while it is hidden.
 */
using Modules.App.View.UI.Base;
using UnityEngine;

namespace Modules.App.View.UI.Panels
{
    public class GoalPanel : UIViewBase
    {
        [SerializeField]
        private ScoreGoalPanel _scoreGoalPanel;
        [SerializeField]
        private ElementsGoalPanel _elementsGoalPanel;

        private GoalPanelType _goalPanelType;

        public void Setup(GoalPanelType goalPanelType)
        {
            _goalPanelType = goalPanelType;
            
            // Elements are hidden on every Setup, even for a score goal, so no element from an
            // earlier goal stays visible. Each goal to show must then be set up again through
            // SetupGoalElement, which makes it active.
            _elementsGoalPanel.ResetGoalElements();
            
            // Any type other than ElementsGoal shows the score panel.
            if (_goalPanelType == GoalPanelType.ElementsGoal)
            {
                _scoreGoalPanel.gameObject.SetActive(false);
                _elementsGoalPanel.gameObject.SetActive(true);
            }
            else
            {
                _scoreGoalPanel.gameObject.SetActive(true);
                _elementsGoalPanel.gameObject.SetActive(false);
            }
        }

        public GoalPanelType GoalPanelType => _goalPanelType;

        public void SetGoalScoreTextValue(int value)
        {
            _scoreGoalPanel.SetGoalScoreTextValue(value);
        }
        
        public void SetGoalScoreTextActive(bool isActive)
        {
            _scoreGoalPanel.SetGoalScoreTextActive(isActive);
        }

        public void SetScoreDoneImageActive(bool isActive)
        {
            _scoreGoalPanel.SetGoalScoreDoneImageActive(isActive);
        }

        public void SetupGoalElement(GoalElementType goalElementType, int needCount, bool isComplete)
        {
            _elementsGoalPanel.SetupGoalElement(goalElementType, needCount, isComplete);
        }

        public void SetGoalElementActive(GoalElementType goalElementType, bool isActive)
        {
            _elementsGoalPanel.SetGoalElementActive(goalElementType, isActive);
        }

        public void SetElementGoalCountTextValue(GoalElementType goalElementType, Vector2 position, int count)
        {
            _elementsGoalPanel.SetElementGoalCountTextValue(goalElementType, position, count);
        }

        public void SetElementGoalCountTextActive(GoalElementType goalElementType, bool isActive)
        {
            _elementsGoalPanel.SetElementGoalCountTextActive(goalElementType, isActive);
        }

        public void SetElementDoneImageActive(GoalElementType goalElementType, Vector2 position, bool isActive)
        {
            _elementsGoalPanel.SetElementDoneImageActive(goalElementType, position, isActive);
        }
    }
}
