/*
 * Places and rotates a tutorial arrow so that it points at a spot or at a RectTransform, then
 * shows it. The four directions map to a rotation about Z plus an optional X flip of the image.
 * The RectTransform overload works out the offset from the target's half size and spacing, scaled
 * by its lossy scale. The Delayed overloads are coroutines that wait one end of frame, a number of
 * frames, or seconds and then end of frame, then call the matching immediate overload. They do
 * nothing unless run through StartCoroutine.
 */
namespace Modules.App.View.UI.Panels.PopupsPanels.Tutorial
{
    using System.Collections;
    using UnityEngine;
    using UnityEngine.UI;
    using Modules.App.View.UI.Base;

    public class ArrowControl : UIViewBase
    {
        [SerializeField] private Image _arrowImage;

        /// <summary>
        /// The arrow's pivot is moved to the given world position and turned toward the chosen
        /// side. No offset is added, so the caller's position already includes any spacing.
        /// </summary>
        public void PositioningArrow(ArrowPositioningType arrowPositioningType, Vector3 position)
        {
            var angle = 0f;
            switch (arrowPositioningType)
            {
                case ArrowPositioningType.OnTheRight:
                    angle = 0f;
                    // The scale is reset in every case. Without this, an X flip left from an
                    // earlier OnTheLeft call would stay and mirror the new direction.
                    _arrowImage.transform.localScale = Vector3.one;
                    break;
                case ArrowPositioningType.OnTheTop:
                    angle = 90f;
                    _arrowImage.transform.localScale = Vector3.one;
                    break;
                case ArrowPositioningType.OnTheLeft:
                    angle = 0f;
                    // Turning by 180 degrees would leave the image upside down, so the X flip
                    // alone turns it round.
                    _arrowImage.transform.localScale = new Vector3(-1f, 1f, 1f);
                    break;
                case ArrowPositioningType.OnTheBottom:
                    angle = 270f;
                    _arrowImage.transform.localScale = Vector3.one;
                    break;
            }
            
            // The rotation is set on this transform, while the flip is set on the child image.
            // Both are replaced on each call.
            transform.eulerAngles = Vector3.forward * angle;
            transform.position = position;
            
            SetVisible(true);
        }

        public void PositioningArrow(ArrowPositioningType arrowPositioningType, RectTransform targetRectTransform, float spacing)
        {
            var angle = 0f;
            var arrowPosition = Vector3.zero;

            // Half the target's size plus spacing on each axis. For example, a 200x100 target with
            // spacing 10 gives (110, 60).
            var arrowSpacing = targetRectTransform.sizeDelta / 2 + Vector2.one * spacing;
            
            switch (arrowPositioningType)
            {
                case ArrowPositioningType.OnTheRight:
                    angle = 0f;
                    arrowPosition = Vector3.right * arrowSpacing.x * targetRectTransform.lossyScale.x;
                    _arrowImage.transform.localScale = Vector3.one; 
                    break;
                
                case ArrowPositioningType.OnTheTop:
                    angle = 90f;
                    // Only the axis matching the side is used, scaled by the target's lossy scale.
                    // With (110, 60) and lossyScale.y 0.5, the arrow sits 30 world units above the
                    // target's pivot.
                    arrowPosition = Vector3.up * arrowSpacing.y * targetRectTransform.lossyScale.y;
                    _arrowImage.transform.localScale = Vector3.one;
                    break;
                
                case ArrowPositioningType.OnTheLeft:
                    angle = 0f;
                    arrowPosition = Vector3.left * arrowSpacing.x * targetRectTransform.lossyScale.x;
                    _arrowImage.transform.localScale = new Vector3(-1f, 1f, 1f);
                    break;
                
                case ArrowPositioningType.OnTheBottom:
                    angle = 270f;
                    arrowPosition = Vector3.down * arrowSpacing.y * targetRectTransform.lossyScale.y;
                    _arrowImage.transform.localScale = Vector3.one;
                    break;
            }
            
            // The offset's z cancels the target's z, so the arrow ends at world z 0 rather than at
            // the target's depth.
            arrowPosition.z = -targetRectTransform.position.z;
            
            transform.eulerAngles = Vector3.forward * angle;
            transform.position = targetRectTransform.position + arrowPosition;
            
            SetVisible(true);
        }

        public IEnumerator DelayedPositioningArrow(ArrowPositioningType arrowPositioningType, Vector3 position)
        {
            // Waits until the current frame has finished rendering, so the position is applied in
            // the next frame.
            yield return new WaitForEndOfFrame();
            PositioningArrow(arrowPositioningType, position);
            SetVisible(true);
        }
        
        public IEnumerator DelayedPositioningArrow(ArrowPositioningType arrowPositioningType, RectTransform targetRectTransform, float spacing)
        {
            // The target's position, size and lossy scale are read only after this wait, so they
            // reflect the end of the current frame.
            yield return new WaitForEndOfFrame();
            PositioningArrow(arrowPositioningType, targetRectTransform, spacing);
            SetVisible(true);
        }

        public IEnumerator DelayedPositioningArrow(int framesDelay, ArrowPositioningType arrowPositioningType, RectTransform targetRectTransform,
                                                   float spacing)
        {
            // One frame is skipped for each yield. A framesDelay of 0 or less positions the arrow
            // on the first step of the coroutine.
            for (var i = 0; i < framesDelay; i++)
            {
                yield return null;
            }
            
            PositioningArrow(arrowPositioningType, targetRectTransform, spacing);
            SetVisible(true);
        }
        
        public IEnumerator DelayedPositioningArrow(int framesDelay, ArrowPositioningType arrowPositioningType, Vector3 position)
        {
            for (var i = 0; i < framesDelay; i++)
            {
                yield return null;
            }
            
            PositioningArrow(arrowPositioningType, position);
            SetVisible(true);
        }
        
        public IEnumerator DelayedPositioningArrow(float secondsDelay, ArrowPositioningType arrowPositioningType, RectTransform targetRectTransform,
                                                   float spacing)
        {
            // After the delay in scaled time, it also waits for the end of that frame before
            // reading the target.
            yield return new WaitForSeconds(secondsDelay);
            yield return new WaitForEndOfFrame();
            PositioningArrow(arrowPositioningType, targetRectTransform, spacing);
            SetVisible(true);
        }
        
        public IEnumerator DelayedPositioningArrow(float secondsDelay, ArrowPositioningType arrowPositioningType, Vector3 position)
        {
            yield return new WaitForSeconds(secondsDelay);
            yield return new WaitForEndOfFrame();
            PositioningArrow(arrowPositioningType, position);
            SetVisible(true);
        }
    }
}
