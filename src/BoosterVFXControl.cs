/*
 * Plays a one-shot visual effect on the object it sits on. PlayVFX turns animationState into an
 * Animator state name and may rotate, scale or move editableTransform according to effectMode. It
 * then optionally tints renderers and particle systems and starts the particles and the Animator
 * state. Finally it schedules the object's destruction and spawns a floating score label. PlayVFX
 * is called directly, or once from Update when the isPlay flag is set. The label is driven by
 * ScoreAnimationControl, which starts after scoreDelay seconds.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Names the effect to play. AnimationSwitch maps each value to an Animator state name, which
/// mostly matches the value's text; the exceptions are the FreezeDestroy values ("FreezeDestroy1"
/// to "FreezeDestroy3") and DoneCheck ("UIDone").
/// </summary>
public enum AnimationState
{
    None,

    PlagueDestruct,
    PlagueAppear,
    StoneDestruct,
    FreezeDestroy001,
    FreezeDestroy002,
    FreezeDestroy003,

    BoosterLine,
    BoosterBomb,
    BoosterSuper,
    BoosterLineActive,
    BoosterBombActive,
    BoosterSuperActive,
    BoosterSuperSuper,

    PowerupOne,
    PowerupLineStart,
    PowerupLineEnd,
    PowerupShuffle,
    PowerupSwap,
    PowerupPortal,

    Match,
    CollectBottom,
    Fireworks,
    DoneCheck,
    BombBlink,
    BombIdle
}

/// <summary>
/// Adjustment that EffectModeSwitch applies to editableTransform before playing; Default skips the
/// adjustment and does not require editableTransform.
/// </summary>
public enum EffectMode
{
    Default,
    Vertical,
    Horizontal,
    Large,
    Normal,
    PortalIn,
    PortalOut
}

public class BoosterVFXControl : MonoBehaviour
{
    [Header("Input Values:")]
    public int points;

    public GameObject scorePrefab;
    public Color scoreColor;
    /// <summary>
    /// Seconds between spawning the score label and the start of its own animation, passed to
    /// Invoke.
    /// </summary>
    public float scoreDelay;
    /// <summary>
    /// Seconds after PlayVFX until this object is destroyed; zero means PlayVFX schedules no
    /// destruction.
    /// </summary>
    public float lifetime;

    [Header("Particles:")]
    public List<ParticleSystem> _particles;

    [Header("Animation:")]
    public Animator animation;

    public AnimationState animationState;
    public EffectMode effectMode;
    /// <summary>
    /// Required whenever effectMode is not Default; if it is missing, an error is logged and the
    /// mode is ignored.
    /// </summary>
    public Transform editableTransform;

    [Header("Colors:")]
    public bool isOverrideColor;

    public Color overrideColor;
    public List<Renderer> _renderers;

    [Header("Privates")]
    public bool isDesyncAnimation;

    /// <summary>
    /// Inspector trigger: setting it plays the effect once on the next Update, which then clears
    /// it.
    /// </summary>
    public bool isPlay;
    [HideInInspector]
    public string animationName;

    private void Awake()
    {
        if (animation != null)
        {
            animation.Stop();
        }
    }

    private void Update()
    {
        if (isPlay)
        {
            PlayVFX(isDesyncAnimation);
            isPlay = false;
        }
    }

    public void PlayVFX(bool desync = false)
    {
        // Runs first so animationName is set before Animator.Play below; it also stops the
        // Animator.
        AnimationSwitch();

        // Runs before the color override, so the tint that the portal modes set takes effect in
        // this same call.
        if (effectMode != EffectMode.Default)
        {
            if (editableTransform != null)
            {
                EffectModeSwitch();
            }
            else
            {
                Debug.LogError(name + "No Editabe Transform Assign");
            }
        }

        if (isOverrideColor && _renderers != null)
        {
            foreach (Renderer r in _renderers)
            {
                // Renderer.material gives each renderer its own material instance, so the tint
                // does not change the shared material asset.
                r.material.color = overrideColor;
            }
        }

        foreach (ParticleSystem ps in _particles)
        {
            if (ps != null)
            {
                if (isOverrideColor)
                {
                    ps.startColor = overrideColor;
                }
                ps.Play();
            }
        }

        if (animation != null)
        {
            // Rebind resets the Animator to its default state, so a replay starts from the
            // beginning.
            animation.Rebind();

            if (desync == true)
            {
                // Writes a random value between 0 and 1 to the "sync" float, so copies played in
                // the same frame need not move in step.
                animation.SetFloat("sync", Random.Range(0.0f, 1.0f));
            }

            animation.Play(animationName);
        }

        if (lifetime != 0)
        {
            Destroy(gameObject, lifetime);
        }

        if (scorePrefab != null)
        {
            SpawnPrefab();
        }
    }

    /// <summary>
    /// Creates the label at this object's world position with the points text and scoreColor. It
    /// then starts the label's ScoreAnimationControl by method name after scoreDelay seconds. The
    /// prefab must carry a ScoreAnimationControl with its textMesh assigned.
    /// </summary>
    private void SpawnPrefab()
    {
        GameObject sc = Instantiate(scorePrefab);
        ScoreAnimationControl script = sc.GetComponent<ScoreAnimationControl>();

        script.textMesh.text = points.ToString();
        script.textMesh.color = scoreColor;

        sc.gameObject.transform.position = gameObject.transform.position;

        script.Invoke("PlayPrefab", scoreDelay);
    }

    /// <summary>
    /// Vertical and Horizontal set an absolute world rotation of 0 or 90 degrees about Z, and Large
    /// and Normal set the local scale. The portal modes move the transform 0.6 units below or above
    /// its parent's origin and force a color override. Because the portal modes overwrite
    /// isOverrideColor and overrideColor, those values stay set for later plays.
    /// </summary>
    private void EffectModeSwitch()
    {
        switch (effectMode)
        {
            case EffectMode.Vertical:
                editableTransform.rotation = Quaternion.Euler(0, 0, 0);
                break;

            case EffectMode.Horizontal:
                editableTransform.rotation = Quaternion.Euler(0, 0, 90);
                break;

            case EffectMode.Large:
                editableTransform.localScale = new Vector3(1.5f, 1.5f, 1f);
                break;

            case EffectMode.Normal:
                editableTransform.localScale = new Vector3(1f, 1f, 1f);
                break;

            case EffectMode.PortalIn:
                isOverrideColor = true;
                overrideColor = new Color(0.45f, 0.6f, 1f, 1f);
                editableTransform.localPosition = new Vector3(0, -0.6f, 0);
                break;

            case EffectMode.PortalOut:
                isOverrideColor = true;
                overrideColor = new Color(0.75f, 0.45f, 1f, 1f);
                editableTransform.localPosition = new Vector3(0, 0.6f, 0);
                break;
        }
    }

    /// <summary>
    /// Only runs when an Animator is assigned; None logs an error and leaves animationName
    /// unchanged.
    /// </summary>
    private void AnimationSwitch()
    {
        if (animation != null)
        {
            switch (animationState)
            {
                case AnimationState.StoneDestruct: animationName = "StoneDestruct"; break;
                case AnimationState.PlagueAppear: animationName = "PlagueAppear"; break;
                case AnimationState.PlagueDestruct: animationName = "PlagueDestruct"; break;
                case AnimationState.FreezeDestroy001: animationName = "FreezeDestroy1"; break;
                case AnimationState.FreezeDestroy002: animationName = "FreezeDestroy2"; break;
                case AnimationState.FreezeDestroy003: animationName = "FreezeDestroy3"; break;
                case AnimationState.BoosterLine: animationName = "BoosterLine"; break;
                case AnimationState.BoosterBomb: animationName = "BoosterBomb"; break;
                case AnimationState.BoosterSuper: animationName = "BoosterSuper"; break;
                case AnimationState.BoosterLineActive: animationName = "BoosterLineActive"; break;
                case AnimationState.BoosterBombActive: animationName = "BoosterBombActive"; break;
                case AnimationState.BoosterSuperActive: animationName = "BoosterSuperActive"; break;
                case AnimationState.BoosterSuperSuper: animationName = "BoosterSuperSuper"; break;
                case AnimationState.PowerupOne: animationName = "PowerupOne"; break;
                case AnimationState.PowerupLineStart: animationName = "PowerupLineStart"; break;
                case AnimationState.PowerupLineEnd: animationName = "PowerupLineEnd"; break;
                case AnimationState.PowerupShuffle: animationName = "PowerupShuffle"; break;
                case AnimationState.PowerupSwap: animationName = "PowerupSwap"; break;
                case AnimationState.PowerupPortal: animationName = "PowerupPortal"; break;
                case AnimationState.Match: animationName = "Match"; break;
                case AnimationState.CollectBottom: animationName = "CollectBottom"; break;
                case AnimationState.Fireworks: animationName = "Fireworks"; break;
                case AnimationState.DoneCheck: animationName = "UIDone"; break;
                case AnimationState.BombBlink: animationName = "BombBlink"; break;
                case AnimationState.BombIdle: animationName = "BombIdle"; break;
                case AnimationState.None: Debug.LogError(name + "No Animation Assign"); break;
            }

            // Stops the Animator after the name is chosen; PlayVFX then rebinds it and plays that
            // state.
            animation.Stop();
        }
    }
}
