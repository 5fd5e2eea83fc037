using UnityEngine;

namespace Common.Tools.Singleton
{
/// <summary>
/// Behaviour that lives for the whole application: Instance finds it, or creates it on its own
/// GameObject kept across scene loads.
/// </summary>
public class MonoGlobalSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance == null)
                {
                    GameObject holder = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(holder);
                    _instance = holder.AddComponent<T>();
                }
            }
            return _instance;
        }
    }
}
}
