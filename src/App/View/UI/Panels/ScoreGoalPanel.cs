/*
 * Shows a level's goal score with thousands separators and toggles the goal text and a done image.
 */
namespace Modules.App.View.UI.Panels
{
    using Modules.App.View.UI.Base;
    using UnityEngine;
    using UnityEngine.UI;

    public class ScoreGoalPanel : UIViewBase
    {
        [SerializeField]
        private Text _goalScoreText;
        [SerializeField]
        private Image _doneImage;

        public void SetGoalScoreTextValue(int goalScore)
        {
            // A negative goal leaves the text unchanged.
            if (goalScore >= 0)
            {
                var str = goalScore.ToString();

                // The separator count is length/3, minus one for exact multiples: "12345" gets one
                // comma at index 2 ("12,345"), and "123456" also gets one ("123,456").
                if (str.Length > 3)
                {
                    var m = str.Length/3f;
                    m = (m - (int) m == 0) ? m - 1 : m;
                    int n = str.Length;

                    for (int i = 0; i < (int)m; i++)
                    {
                        str = str.Insert(n - 3 - i, ",");
                        n -= 2;
                    }
                }

                _goalScoreText.text = str;
            }
        }

        public void SetGoalScoreTextActive(bool isActive)
        {
            _goalScoreText.gameObject.SetActive(isActive);
        }

        public void SetGoalScoreDoneImageActive(bool isActive)
        {
            _doneImage.gameObject.SetActive(isActive);
        }
    }
}
