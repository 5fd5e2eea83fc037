/*
 * Animates a list of renderer and transform pairs with curves sampled over normalized time from 0
 * to 1, starting when isPlay is set. On each playing frame, Update advances the animation, and on
 * the first frame with a nonzero lifetime it schedules the object's destruction. Once step passes
 * 1, playback stops and step returns to 0, so setting isPlay again replays the animation.
 */
#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning disable 0414 // private field assigned but not used.

using System.Collections.Generic;
using UnityEngine;

public class CurvesAnimationControl : MonoBehaviour
{
    public bool isPlay;
    public float animationSpeed = 1.0f;
    public float lifetime;

    [System.Serializable]
    public class CustomElement
    {
        public Transform transform = null;
        public Renderer renderer = null;

        public string alphaChannelName;
        /// <summary>
        /// Its value at step is written to the material float named alphaChannelName.
        /// </summary>
        public AnimationCurve alpahaACurve;

        public AnimationCurve scaleXCurve;
        public AnimationCurve scaleYCurve;

        public AnimationCurve translateXCurve;
        public AnimationCurve translateYCurve;

        public AnimationCurve rotateZCurve;
    }

    public List<CustomElement> _elements;
    private float step;
    private bool isDeathTimeSet;

    private void Update()
    {
        if (isPlay)
        {
            PlayAnimation();
            if (!isDeathTimeSet)
            {
                SetDestroyTime();
            }
        }
    }

    public void PlayAnimation()
    {
        // The check comes before sampling, so the last sampled frame can use a step slightly above
        // 1.
        if (step > 1)
        {
            isPlay = false;
            step = 0;

            return;
        }

        foreach (CustomElement cElement in _elements)
        {
            float at = cElement.alpahaACurve.Evaluate(step);
            cElement.renderer.material.SetFloat(cElement.alphaChannelName, at);

            Vector2 offset = new Vector2(cElement.translateXCurve.Evaluate(step), cElement.translateYCurve.Evaluate(step));
            // Translate adds the offset every frame in local space, so these curves give a
            // per-frame displacement: a constant 0.01 over 60 frames moves 0.6 units.
            cElement.transform.Translate(offset);

            Vector2 newScale = new Vector2(cElement.scaleXCurve.Evaluate(step), cElement.scaleYCurve.Evaluate(step));
            cElement.transform.localScale = newScale;
        }

        // At animationSpeed 1, a full pass takes about one second of frame time.
        step += Time.deltaTime * animationSpeed;
    }

    private void SetDestroyTime()
    {
        // With lifetime zero, isDeathTimeSet stays false, so this check repeats on every playing
        // frame without effect.
        if (lifetime != 0)
        {
            Destroy(gameObject, lifetime);
            isDeathTimeSet = true;
        }
    }
}
