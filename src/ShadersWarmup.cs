/*
 * Warms up a serialized list of shaders once, on request. Each shader goes into a new
 * ShaderVariantCollection as an entry with only its shader set, and WarmUp is then called. The
 * serialized flag blocks any later warm-up.
 */
using UnityEngine;

public class ShadersWarmup : MonoBehaviour
{
    [SerializeField]
    private Shader[] _Shaders;

    [SerializeField]
    private string shadersPath;

    [SerializeField]
    private bool isShadersWarmedUp;

    public void StartShadersWarmup()
    {
        if (!isShadersWarmedUp)
        {
            ShaderVariantCollection svc = new ShaderVariantCollection();

            foreach (Shader shader in _Shaders)
            {
                svc.Add(new ShaderVariantCollection.ShaderVariant
                {
                    shader = shader
                });
            }

            svc.WarmUp();
            isShadersWarmedUp = true;
        }
    }
}
