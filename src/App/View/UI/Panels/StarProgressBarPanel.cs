/*
 * Maps a score onto a slider in segments: from one star's right boundary to the next star's left
 * boundary, the value rises by a fixed step per score point. SetScoreToProgressBar moves past
 * stars whose needed score is reached, then sets the target progressValue and a fixed per-step
 * increment. Each Update, FillBar walks the slider toward that target, showing stars it passes and
 * playing particles while it moves. Setup must run first to load needed scores and set the first
 * segment, from 0 to the first star's left boundary.
 */
namespace Modules.App.View.UI.Panels
{
    using Modules.App.View.UI.Base;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class StarProgressBarPanel : UIViewBase
    {
        [SerializeField]
        private Slider _starProgressBarSlider;
        [SerializeField]
        private List<ProgressStar> _activeStars;
        [SerializeField]
        private ParticleSystem[] _progressVfx;

        private int _targetStarIndex;
        private int _progressStarsCount;
        private int _previousNeedScore;
        private int _targetNeedScore;
        private float step;
        private float _previousBoundery;
        private float _targetBoundery;
        private float stepProgress;
        private bool _full;
        private ProgressStar _targetStar;

        /// <summary>
        /// Slider units per score point: with boundaries 0 to 30 and needed scores 0 to 1000 the
        /// step is 0.03, so a score of 500 maps to 15.
        /// </summary>
        private float ComputeStep(float nFrom, float nTo, float from, float to)
        {
            return (nTo - nFrom) / (to - from);
        }

        public void Setup(int score, int[] needStarsScore)
        {
            _full = false;
            _progressStarsCount = _activeStars.Count;

            for (int i = 0; i < _progressStarsCount; i++)
            {
                // needStarsScore needs an entry for every star in _activeStars.
                _activeStars[i].NeedScore = needStarsScore[i];
                SetStarActive(i, false);
            }

            _previousBoundery = 0f;
            _previousNeedScore = 0;

            _targetStarIndex = 0;
            _targetStar = _activeStars[_targetStarIndex];
            _targetBoundery = _targetStar.LeftBoundary;
            _targetNeedScore = _targetStar.NeedScore;
            step = ComputeStep(_previousBoundery, _targetBoundery, _previousNeedScore, _targetNeedScore);
        }

        public void SetScoreToProgressBar(int score)
        {
            if (!_full)
            {
                for (int i = _targetStarIndex; i < _progressStarsCount; i++)
                {
                    if (score < _targetNeedScore)
                    {
                        break;   
                    }

                    _previousBoundery = _targetStar.RightBoundary;
                    _previousNeedScore = _targetNeedScore;
                    _targetStarIndex++;

                    // Past the last star the bar is full: step becomes 0, so the value stays at
                    // the last star's right boundary, and later calls change nothing.
                    if (_targetStarIndex >= _progressStarsCount)
                    {
                        _full = true;
                        step = 0f;
                        break;
                    }

                    _targetStar = _activeStars[_targetStarIndex];
                    _targetBoundery = _targetStar.LeftBoundary;
                    _targetNeedScore = _targetStar.NeedScore;
                    step = ComputeStep(_previousBoundery, _targetBoundery, _previousNeedScore, _targetNeedScore);
                }

                progressValue = step*(score - _previousNeedScore) + _previousBoundery;
                // The increment is one hundredth of the distance left when the score arrives:
                // going from 5 toward 15 it is 0.1, about 100 steps.
                stepProgress = (progressValue - _starProgressBarSlider.value)/100f;

                // A zero target is written to the slider at once rather than animated.
                if(progressValue == 0)
                    _starProgressBarSlider.value = step * (score - _previousNeedScore) + _previousBoundery;
            }
        }

        public void SetStarActive(int starIndex, bool isActive)
        {
            if (starIndex >= 0 && starIndex < _activeStars.Count)
            {
                _activeStars[starIndex].gameObject.SetActive(isActive);
            }
        }

        float delay;

        float progressValue;

        void FillBar(float totalValue) 
        {
            if(_starProgressBarSlider.value >= totalValue){
                foreach(var x in _progressVfx)
                    x.Stop();
                return;
            }

            for(int i = 0; i < _activeStars.Count; i++ )
            {
                // When the target reaches a star's left boundary, a hidden star is shown and the
                // slider jumps to its right boundary, skipping the gap the star covers.
                if(totalValue >= _activeStars[i].LeftBoundary){
                    if(!_activeStars[i].isActiveAndEnabled)
                    {
                        SetStarActive(i, true);
                        _starProgressBarSlider.value = _activeStars[i].RightBoundary;
                    }
                }
            }

            #region IZMENY
            
            float sliderValue = _starProgressBarSlider.value;

            foreach(var x in _progressVfx)
                if(!x.isPlaying)
                    x.Play();

            while (sliderValue <= totalValue)
            {
                // An increment lands only after 0.01 s of frame time has built up, so the walk
                // spreads over many frames.
                if(delay < .01f) 
                { 
                    delay += Time.deltaTime; 
                    return; 
                }
                delay = 0;

                sliderValue += stepProgress;
                _starProgressBarSlider.value = sliderValue;
            }
            #endregion
        }

        void Update() {

            FillBar(progressValue);
        }
    }
}
