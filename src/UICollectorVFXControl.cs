/*
 * Plays a collect effect. Awake stops the Animator and tints the flash particles with
 * elementColor. StartCountAnimation replays the "UICollect" state from its start at the given
 * speed, together with the flash. Init only logs missing references, so PlayAnimation needs both
 * references assigned.
 */
#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning disable 0414 // private field assigned but not used.

using UnityEngine;

public class UICollectorVFXControl : MonoBehaviour
{
    public ParticleSystem flash;
    public Animator animation;
    public Color elementColor;
    [Header("For Test:")]
    public bool isPlay;

    private float aSpeed;

    private void Awake()
    {
        Init();
    }

    public void StartCountAnimation(float Speed)
    {
        aSpeed = Speed;
        PlayAnimation();
    }

    private void PlayAnimation()
    {
        animation.Rebind();
        // Speed multiplier for the Animator: 2 plays the state twice as fast.
        animation.speed = aSpeed;
        animation.Play("UICollect");
        flash.Play();
    }

    private void Init()
    {
        if (animation != null)
        {
            animation.Stop();
        }
        else
        {
            Debug.LogError("No Animation Assign");
        }

        if (flash != null)
        {
            // Set once in Awake, so later changes to elementColor do not reach the flash.
            flash.startColor = elementColor;
        }
        else
        {
            Debug.LogError("No Particles Assign");
        }
    }
}
