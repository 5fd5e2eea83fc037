/*
 * Maps a social-points total onto a slider by linear interpolation between gift markers. Setup
 * gives each gift its threshold and starts the first segment at slider value 0 and 0 points, aimed
 * at the first gift's left boundary. SetSocialPointsAmountToProgressBar moves past every gift
 * whose threshold the amount reaches. Each move starts the next segment at that gift's right
 * boundary and threshold, and that state carries over between calls. Setup must run before the
 * first amount is set.
 */
namespace Modules.App.View.UI.Panels.PopupsPanels.SocialActivity
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using Modules.App.View.UI.Base;

    public class SocialPointsProgressPanel : UIPanelView
    {
        [SerializeField] private              Slider                _giftsProgressBarSlider;
        [SerializeField] private              List<ProgressGift>    _progressGifts;
        /// <summary>
        /// Index of the gift the current segment ends at. When it reaches _progressGiftsCount, the
        /// bar is full.
        /// </summary>
        private                               int                   _targetGiftIndex;
        private                               int                   _progressGiftsCount;
        private                               int                   _previousSocialPointsAmount;
        private                               int                   _targetSocialPointsAmount;
        /// <summary>
        /// Slider units per social point on the current segment. It is 0 once every gift has been
        /// passed.
        /// </summary>
        private                               float                 step;
        private                               float                 _previousBoundery;
        private                               float                 _targetBoundery;
        private                               bool                  _full;
        private                               ProgressGift          _targetGift;

        /// <summary>
        /// Slope of the line between two points. For example, boundary 0 to 0.2 over 0 to 100
        /// points gives 0.002 per point.
        /// </summary>
        private float ComputeStep(float nFrom, float nTo, float from, float to)
        {
            return (nTo - nFrom) / (to - from);
        }

        public void Setup(int[] needGiftsSPAmount)
        {
            _full = false;

            _progressGiftsCount = _progressGifts.Count;

            // needGiftsSPAmount must hold at least as many entries as there are gifts. Extra
            // entries are ignored.
            for (var i = 0; i < _progressGiftsCount; i++)
            {
                _progressGifts[i].NeedSocialPointsAmount = needGiftsSPAmount[i];
            }

            _previousBoundery = 0f;
            _previousSocialPointsAmount = 0;

            _targetGiftIndex = 0;

            _targetGift = _progressGifts[_targetGiftIndex];
            _targetBoundery = _targetGift.LeftBoundary;
            _targetSocialPointsAmount = _targetGift.NeedSocialPointsAmount;

            step = ComputeStep(_previousBoundery, _targetBoundery, _previousSocialPointsAmount, _targetSocialPointsAmount);
        }
        
        public void SetSocialPointsAmountToProgressBar(int spAmount)
        {
            if (_full)
            {
                return;
            }
            
            // Each pass moves past at most one gift, so a single large amount can move past
            // several gifts in one call.
            for(var i = _targetGiftIndex; i < _progressGiftsCount; i++)
            {
                if (spAmount < _targetSocialPointsAmount)
                {
                    break;
                }
                
                // The new segment starts at the right boundary, so the span between a gift's left
                // and right boundaries is never interpolated: the value jumps across it.
                _previousBoundery = _targetGift.RightBoundary;
                _previousSocialPointsAmount = _targetSocialPointsAmount;
                
                _targetGiftIndex++;

                if (_targetGiftIndex >= _progressGiftsCount)
                {
                    // With step 0 the bar stays at the last gift's right boundary, and every later
                    // call returns at the _full check.
                    _full = true;
                    step = 0f;
                    break;
                }
                
                _targetGift = _progressGifts[_targetGiftIndex];
                _targetBoundery = _targetGift.LeftBoundary;
                _targetSocialPointsAmount = _targetGift.NeedSocialPointsAmount;

                step = ComputeStep(_previousBoundery, _targetBoundery, _previousSocialPointsAmount, _targetSocialPointsAmount);
            }

            // For example, with the previous boundary 0.3 at 100 points and the target 0.5 at 200
            // points, the step is 0.002. An amount of 150 then gives 0.002 * 50 + 0.3 = 0.4. An
            // amount below _previousSocialPointsAmount is placed on the same line, below the
            // previous boundary.
            _giftsProgressBarSlider.value = step * (spAmount - _previousSocialPointsAmount) + _previousBoundery;
        }
    }
}
