/*
 * Plays a popup's open and close clips through a legacy Animation component, by clip name. It
 * reports the clip lengths so callers can wait for them to finish. Both clips must be added to the
 * Animation component under those names.
 */
using UnityEngine;

public class UIPopupAnimationControl : MonoBehaviour
{
    public enum AnimationState
    {
        UIOpen,
        UIClose,
    }

    public Animation _animation;

    public AnimationClip PopoupOpen;

    public AnimationClip PopoupClose;

    public UIPopupAnimationControl.AnimationState _animationState;

    public void StopAnimation()
    {
        _animation.Stop();
        // Rewind after Stop returns the clips to time zero, so the next play starts at the
        // beginning.
        _animation.Rewind();
    }

    public float GetCloseClipLength()
    {
        return PopoupClose.length;
    }

    public float GetOpenClipLength()
    {
        return PopoupOpen.length;
    }

    /// <summary>
    /// Starts the close clip and returns its length, so a caller can start closing and time the
    /// hide in one call.
    /// </summary>
    public float PlayClose()
    {
        _animation.Play(PopoupClose.name);
        return PopoupClose.length;
    }

    public void PlayAnimation(AnimationState state)
    {
        switch (state)
        {
            case AnimationState.UIOpen:
                {
                    _animation.Play(PopoupOpen.name);
                    break;
                }
            case AnimationState.UIClose:
                {
                    _animation.Play(PopoupClose.name);
                    break;
                }
        }
    }
}
