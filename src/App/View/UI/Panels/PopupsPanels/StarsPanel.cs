/*
 * Shows up to a given number of star images and plays a star clip and an idle clip on a shared
 * Animation. vfxAnimations is read by index: 0 to 2 are played for 1 to 3 stars, and 3 is the idle
 * loop. SetStarsActive and SetStarsActivated only set flags. Update polls them and starts a clip
 * only when no animation is playing, so a star clip always finishes before the idle clip starts.
 */
namespace Modules.App.View.UI.Panels.PopupsPanels
{
    using UnityEngine;
    using UnityEngine.UI;

    using Modules.App.View.UI.Base;

    public class StarsPanel : UIViewBase
    {
        /// <summary>
        /// Set when a star clip is waiting to play. Update clears it once it has played the clip.
        /// </summary>
        public bool isPlay;
        /// <summary>
        /// Set when the idle clip should play once the current animation ends.
        /// </summary>
        public bool isIdle;
        public int totalStars;
        
        [SerializeField]
        private Animation popupAnimation;

        [SerializeField] 
        private Image[] _stars;
        
        [SerializeField]
        private AnimationClip[] vfxAnimations;

        [SerializeField]
        private Transform[] _targets;

        public void SetStarsActive(int starsCount,bool isAniamte =true)
        {
            // The animated path shows no images itself. It stops the idle clip so Update can start
            // the star clip on the next frame.
            if (isAniamte)
            {
                if (popupAnimation.IsPlaying(vfxAnimations[3].name))
                {
                    popupAnimation.Stop();
                }
                
                totalStars = starsCount;
                isPlay = true;
            }
            else
            {
                // The count is clamped to the number of images, so asking for 5 stars with 3
                // images turns on 3.
                var count = starsCount <= _stars.Length ? starsCount: _stars.Length;
                for (int i = 0; i < count; i++)
                {
                    this._stars[i].gameObject.SetActive(true);
                }

                isIdle = true;
            }
        }

        public void SetStarsActivated(int starsCount)
        {
            var count = starsCount <= _stars.Length ? starsCount : _stars.Length;
            for (int i = 0; i < count; i++)
            {
                this._stars[i].gameObject.SetActive(true);
            }

            isIdle = true;
        }

        public void Reset()
        {
            for (int i = 0; i < _stars.Length; i++)
            {
                _stars[i].gameObject.SetActive(false);
            }
        }
        
        /// <summary>
        /// Counts other than 1 to 3 play nothing. isIdle is still set, so the idle clip starts in
        /// the same Update.
        /// </summary>
        private void ShowVFXStars(int starsCount)
        {
            switch (starsCount)
            {
                case 1:
                    popupAnimation.Play(vfxAnimations[0].name);
                    break;
                case 2:
                    popupAnimation.Play(vfxAnimations[1].name);
                    break;
                case 3:
                    popupAnimation.Play(vfxAnimations[2].name);
                    break;
            }

            isIdle = true;
        }

        void Update()
        {
            // The star clip starts here, and ShowVFXStars sets isIdle. The check below then sees
            // the new clip playing and waits until it ends.
            if (isPlay && !popupAnimation.isPlaying)
            {
                ShowVFXStars(totalStars);
                isPlay = false;
            }
            
            if (isIdle && !popupAnimation.isPlaying)
            {
                popupAnimation.Play(vfxAnimations[3].name);
                isIdle = false;
            }
        }
    }
}
