/*
 * Drives the in-level HUD: a moves counter, a star progress bar it forwards scores to, and a score
 * text that counts up toward a target. SetScoreValue stores the target in currentScore, and every
 * Update calls FillScore to move the displayed digits toward it. Each published step grows the
 * text by bounceAmount while it is below bounceScaleLimit. Update shrinks it back toward the scale
 * captured in Setup by fallBackSpeed per frame.
 */
namespace Modules.App.View.UI.Panels
{
    using DG.Tweening;
    using Modules.App.Data.Levels;
    using Modules.App.View.UI.Base;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.Analytics;
    using UnityEngine.UI;

    public class ProgressPanel : UIViewBase
    {
        [SerializeField]
        private StarProgressBarPanel _starProgressBarPanel;

        [SerializeField] 
        private Text _scoreText;

        [SerializeField]
        private Text _movesCountText;

        [SerializeField]
        private Animation _movesCountAnimation;

        [Header("Animation:")]
        public float countDelay = .1f;
        public float bounceAmount = 0.1f;
        public float bounceScaleLimit = 1f;
        public float fallBackSpeed = 0.01f;

        [SerializeField] int[] _digitsTotal;
        [SerializeField] int[] _digitsCurrent;
        /// <summary>
        /// Last published digit string, zero padded to the target's length; FillScore resumes
        /// counting from it, which is why Setup resets it to "0".
        /// </summary>
        [SerializeField] string scoreStr;
        float counterScale;
        int currentScore;
        float delay;

        [Header("TEST:")]
        public int testScore;
        public bool isTest;

        public void Setup(int score, int movesCount, int[] needStarsScore)
        {
            _starProgressBarPanel.Setup(score, needStarsScore);
            SetMovesCount(movesCount);
            currentScore = 0;
            scoreStr = 0.ToString();

            SetScoreValue(score);

            counterScale = _scoreText.rectTransform.localScale.x;
        }

        public void SetScoreToProgressBar(int score)
        {
            _starProgressBarPanel.SetScoreToProgressBar(score);
        }

        public void SetStarActive(int starIndex, bool isActive)
        {
            _starProgressBarPanel.SetStarActive(starIndex, isActive);
        }

        public void SetScoreValue(int score)
        {
            // Negative scores are ignored; any other score goes to the progress bar, then zero is
            // written straight to the text while a positive score becomes the target Update counts
            // toward.
            if (score >= 0) 
            {
                var str = score.ToString();
  
                SetScoreToProgressBar(score);

                if (score != 0)
                    currentScore = score;
                else
                    _scoreText.text = str;
            }
        }

        public void SetMovesCount(int movesCount, bool isBounce = false)
        {
            _movesCountText.text = (movesCount < 0 ? 0 : movesCount).ToString();

            if(isBounce)
                _movesCountAnimation.Play();
        }

        void FillScore(int totalScore) 
        {
            if(totalScore.ToString() == _scoreText.text)
                return;
            
            var currentScoreText = scoreStr;
            var totalScoreText = totalScore.ToString();

            _digitsTotal = new int[totalScoreText.Length];
            _digitsCurrent = new int[totalScoreText.Length];

            // Left-pads the previous digit string with zeros so both strings line up digit by
            // digit, e.g. "7" against "250" becomes "007".
            for(int i = 0, trueSize = totalScoreText.Length - currentScoreText.Length; i < trueSize; i++ )
            {
                currentScoreText = "0" + currentScoreText;
            }

            for(int i = totalScoreText.Length-1; i>=0; i--)
            _digitsTotal[i] = int.Parse(totalScoreText[i].ToString());

            for(int i = currentScoreText.Length-1; i>=0; i-- )
                _digitsCurrent[i] = int.Parse(currentScoreText[i].ToString());

            // Counts each digit up from the right until it matches, wrapping past 9 with a carry
            // to the left; from 0 to 25 the published strings are 01 through 05, then 15 and 25.
            for(int i = _digitsTotal.Length-1; i >= 0; i--)
            {
                while(_digitsCurrent[i] != _digitsTotal[i])
                {
                    _digitsCurrent[i]++;

                    // Until countDelay has built up, the call returns and that increment is lost,
                    // because the next call rebuilds the arrays from scoreStr; with a positive
                    // countDelay each call therefore publishes at most one step.
                    if(delay < countDelay)
                    {
                        delay += Time.deltaTime;
                        return;
                    }

                    delay = 0;

                    for(int j = _digitsTotal.Length-1; j >= 0; j--)
                    {
                        if(_digitsCurrent[j] == 10){
                            _digitsCurrent[j] = 0;
                            _digitsCurrent[j-1]++;
                        }
                    }

                    scoreStr = string.Join(string.Empty, _digitsCurrent.Select(p => p.ToString()).ToArray());

                    SetScoreToString(scoreStr);

                    if(_scoreText.rectTransform.localScale.x < bounceScaleLimit)
                    _scoreText.rectTransform.localScale += new Vector3(bounceAmount, bounceAmount, 0);
                }
            }
        }

        void SetScoreToString(string scoreString){

            if( scoreString.Length > 2 ){
                if( scoreString [ 0 ].ToString() == "0" ){
                    scoreString = scoreString.Remove(0, 1);
                }
            }

            // Inserts thousands separators from the right: "1234567" gives m = 2.33, so commas go
            // in at index 4 and then 1, giving "1,234,567"; for an exact multiple of three such as
            // "123456", m drops to 1.
            if (scoreString.Length > 3)
            {
                var m = scoreString.Length / 3f;
                m = (m - (int)m == 0) ? m - 1 : m;
                int n = scoreString.Length;

                for(int i = 0; i < (int)m; i++)
                { 
                    scoreString = scoreString.Insert(n - 3 - i, ",");
                    n -= 2;
                }
            }

            _scoreText.text = scoreString;
        }

        void Update() 
        {
            if(_scoreText.rectTransform.localScale.x > counterScale)
                _scoreText.rectTransform.localScale -= new Vector3(fallBackSpeed, fallBackSpeed, 0 );

            FillScore(currentScore);

            // Inspector test hook: setting isTest counts once toward testScore with a fixed
            // resting scale of 0.6, then clears the flag.
            if (isTest)
            {
                counterScale = .6f;
                StopAllCoroutines();
                FillScore(testScore);
                isTest = false;
            }
        }
    }
}
