/*
 * Animates a score label once PlayPrefab is called, which BoosterVFXControl invokes after a delay.
 * Each frame, curves sampled over normalized time raise the object, scale it and set the text
 * alpha. The object is destroyed once step passes 1.
 */
using UnityEngine;

public class ScoreAnimationControl : MonoBehaviour
{
    public AnimationCurve alphaAnimation;
    public AnimationCurve translateYAnimation;
    public AnimationCurve scaleAniamtion;

    public float animationSpeed;
    public float YOffset;

    public TextMesh textMesh;

    private bool    isPlay;
    private float   step;

    private void Update()
    {
        if (isPlay)
        {
            if (step > 1)
            {
                Destroy(gameObject);
            }
            else
            {
                // Adds to the position each frame, so the curve gives a per-frame rise rather than
                // a height.
                transform.position += new Vector3(0, translateYAnimation.Evaluate(step), 0);
                Vector3 scl = new Vector3(scaleAniamtion.Evaluate(step), scaleAniamtion.Evaluate(step), 1);
                transform.localScale = scl;
                // Keeps the RGB that the spawner assigned and replaces only the alpha.
                textMesh.color = new Color(textMesh.color.r, textMesh.color.g, textMesh.color.b, alphaAnimation.Evaluate(step));
            }

            step += Time.deltaTime * animationSpeed;
        }
    }

    public void PlayPrefab()
    {
        isPlay = true;
    }
}
