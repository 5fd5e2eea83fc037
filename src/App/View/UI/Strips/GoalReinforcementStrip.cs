/*
 * A strip-style popup that shows a title, a message and a goal panel, and passes fader clicks on
 * as an event. Setup fills both texts at once. The goal methods forward to the goal panel, which
 * is set up by type and then given per-element counts and completion flags, or a score value.
 */
namespace Modules.App.View.UI.Strips
{
    using Modules.App.View.UI.Base;
    using Modules.App.View.UI.Panels;
    using UnityEngine;
    using UnityEngine.UI;

    public class GoalReinforcementStrip : UIPopupView
    {
        [SerializeField]
        private Text _titleText;

        [SerializeField]
        private Text _messageText;

        [SerializeField]
        private GoalPanel _goalPanel;

        public event System.Action FaderButtonClicked;

        public void Setup (string title, string message)
        {
            this.SetTitleText (title);
            this.SetMessageText (message);
        }

        public void SetTitleText (string title)
        {
            this._titleText.text = title;
        }

        public void SetMessageText (string message)
        {
            this._messageText.text = message;
        }

        public void SetupGoalPanel (GoalPanelType goalPanelType)
        {
            this._goalPanel.Setup (goalPanelType);
        }

        /// <summary>
        /// Each call sets one element's count and completion flag, and elements are addressed by
        /// their type rather than by an index.
        /// </summary>
        public void SetupGoalElement (GoalElementType goalElementType, int count, bool isComplete)
        {
            this._goalPanel.SetupGoalElement (goalElementType, count, isComplete);
        }

        public void SetGoalScoreTextValue (int value)
        {
            this._goalPanel.SetGoalScoreTextValue (value);
        }

        public void OnFaderButtonClicked ()
        {
            this.OnFaderClicked ();
        }

        private void OnFaderClicked ()
        {
            if (this.FaderButtonClicked != null) {
                this.FaderButtonClicked ();
            }
        }
    }
}
