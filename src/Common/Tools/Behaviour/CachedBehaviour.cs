using UnityEngine;

namespace Common.Tools.Behaviour
{
/// <summary>
/// Behaviour that caches its transform and GameObject; Initialize runs on Awake and Release on
/// OnDestroy.
/// </summary>
public class CachedBehaviour : MonoBehaviour
{
    private Transform  _cachedTransform;
    private GameObject _cachedObject;

    public Transform GetCachedTransform()
    {
        return _cachedTransform ?? (_cachedTransform = transform);
    }

    public GameObject GetCachedObject()
    {
        return _cachedObject ?? (_cachedObject = gameObject);
    }

    protected virtual void Initialize()
    {
    }

    protected virtual void Release()
    {
    }

    private void Awake()
    {
        Initialize();
    }

    private void OnDestroy()
    {
        Release();
    }
}
}
