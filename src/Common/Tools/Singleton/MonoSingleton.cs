using UnityEngine;

namespace Common.Tools.Singleton
{
/// <summary>
/// Behaviour of which the scene holds one; Instance finds that scene object on first use and
/// never creates one.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
            }
            return _instance;
        }
    }
}
}
