/*
 * A MonoBehaviour that owns a list of GameObjectPools and spawns through them by prefab name or
 * despawns by instance id. It listens to the pools' signals to keep pooled objects parented under
 * itself or under per-pool group objects. Awake initializes it, and Preload then runs a coroutine
 * that fills the pools frame by frame, honoring each pool's delay and frame spreading, between the
 * started and finished callbacks. Unload tears everything down, and OnDestroy calls it only after
 * SetClearOnDestroy(true).
 */
using System.Collections;
using UnityEngine;
using Common.Managers.Pool.Types.Delegate;
using Common.Tools.Collections.List;

namespace Common.Managers.Pool.Impl
{
public class PoolManager : MonoBehaviour
{
    private Transform                     _cachedTransform;       //!< Cached transform component
    private BetterList<GameObjectPool>    _pools;                 //!< List of game object pools
    private bool                          _isInitialized;         //!< Is initialized
    private bool                          _isPreloading;          //!< Is preloading
    private bool                          _isPreloaded;           //!< Is preloaded
    private bool                          _clearOnDestroy;        //!< Clear on destroy signal
    private PoolCallback                  _preloadingStartedCallback;  //!< Prelading started callback
    private PoolCallback                  _preloadingFinishedCallback; //!< Prelading finished callback
    private Coroutine                     _preloadingRoutine;     //!< Preloading coroutine
    private float                         _preloadingStartTime;   //!< Preloading start time

    public Transform Transform                { get { return _cachedTransform;          } }
    public bool IsInitialized                 { get { return _isInitialized;            } }
    public bool IsPreloading                  { get { return _isPreloading;             } }
    public bool IsPreloaded                   { get { return _isPreloaded;              } }
    
    // Unity methods

    private void Awake()
    {
        if ( ! _isInitialized)
        {
            Initialize();
        }
    }
    
    private void OnDestroy()
    {
        if ( ! _clearOnDestroy)
        {
            return;
        }
        if (_isInitialized)
        {
            Unload();
        }
    }
    
    // Public methods
    
    public void SetClearOnDestroy(bool clearOnDestroy)
    {
        _clearOnDestroy = clearOnDestroy;
    }
    
    public void SetOnPreloadingStarted(PoolCallback callback)
    {
        _preloadingStartedCallback = callback;
    }
    
    public void SetOnPreloadingFinished(PoolCallback callback)
    {
        _preloadingFinishedCallback = callback;
    }

    /// <summary>
    /// Set Grouping and Name before this call, because the group object is created only here and is
    /// named from Name. Null and duplicate pools are ignored, so listeners are attached only once
    /// per pool. These listeners move new and despawned instances under the pool's group or the
    /// manager.
    /// </summary>
    public void AddPool(GameObjectPool pool)
    {
        if (pool == null  ||  _pools.Contains(pool))
        {
            return;
        }
        // Set listeners
        pool.ObjectInstantiatedSignal.AddListener(PoolObjectInstantiated);
        pool.ObjectDespawnedSignal.AddListener(PoolObjectDespawned);
        // Create pool group
        if (pool.Grouping)
        {
            pool.Parent = CreatePoolGroup(pool.Name);
        }
        _pools.Add(pool);
    }

    /// <summary>
    /// StartCoroutine runs the routine up to its first yield at once, so IsPreloading is already
    /// true on return. A second call does nothing until Unload resets the flags.
    /// </summary>
    public void Preload()
    {
        if (_isPreloading  ||  _isPreloaded)
        {
            return;
        }
        _preloadingRoutine = StartCoroutine(StartPreloading());
    }
    
    /// <summary>
    /// Pools are cleared before the list is released because ClearPools walks that list. Stopping
    /// the coroutine and resetting the flags lets Preload run again. The manager stays initialized.
    /// </summary>
    public void Unload()
    {
        ClearPools();
        if (_pools != null)
        {
            _pools.Release();
        }

        _preloadingStartedCallback = null;
        _preloadingFinishedCallback = null;
        _isPreloading = false;
        _isPreloaded = false;
        _clearOnDestroy = false;
        
        if (_preloadingRoutine != null)
        {
            StopCoroutine(_preloadingRoutine);
        }
        _preloadingRoutine = null;
        _preloadingStartTime = 0;
    }
    
    /// <summary>
    /// Finds the pool by the prefab's object name, not the pool's Name, and places the object at
    /// world origin with identity rotation before parenting. Returns null for an unknown name or
    /// when the pool returns nothing.
    /// </summary>
    public Transform Spawn(string prefabName, Transform parent, bool isActive)
    {
        GameObjectPool pool = FindPoolByName(prefabName);
        if (pool == null)
        {
            return null;
        }
        return pool.Spawn(parent, Vector3.zero, Quaternion.identity, isActive);
    }

    /// <summary>
    /// The owning pool is found by scanning every pool's entries for the instance id. An instance
    /// that belongs to no pool is ignored, and so is one that is already idle.
    /// </summary>
    public void Despawn(Transform objectInstance)
    {
        if (objectInstance == null)
        {
            return;
        }
        int instanceId = objectInstance.GetInstanceID();
        GameObjectPool pool = FindPoolByInstanceId(instanceId);
        if (pool == null)
        {
            return;
        }
        pool.Despawn(objectInstance);
    }

    // Private methods
    
    private void Initialize()
    {
        // Unload runs first here while the pool list is still null, so it only resets flags and
        // callbacks.
        Unload();
        _cachedTransform = GetComponent<Transform>();
        _pools = new BetterList<GameObjectPool>();
        _isInitialized = true;
    }

    /// <summary>
    /// Each frame, visits every pool that is not yet preloaded and whose delay has passed, prepares
    /// it once, and creates a batch. The delay test is strict and Time.time is fixed within a
    /// frame, so even a zero delay defers the first batch to the next frame.
    /// </summary>
    private IEnumerator StartPreloading()
    {
        _isPreloading = true;
        _preloadingStartTime = Time.time;
        OnPreloadingStarted();
        int preloadedPoolsCount = 0;
        while (_isPreloading)
        {
            GameObjectPool[] buffer = _pools.buffer;
            float preloadingCurrentTime = Time.time;
            for (int i = 0, imax = _pools.size; i < imax; i++)
            {
                GameObjectPool pool = buffer[i];
                PoolPreloadState preloadState = pool.PreloadState;
                if (preloadState.IsPreloaded)
                {
                    continue;
                }
                float delay = pool.PreloadDelay;
                if (_preloadingStartTime + delay >= preloadingCurrentTime)
                {
                    continue;
                }
                if ( ! preloadState.IsPrepared)
                {
                    pool.PreparePreload();
                }
                // Spreads the remainder as one extra per frame: 10 objects over 3 frames gives 3
                // per frame with remainder 1, so batches of 4, 3 and 3. A fourth frame's call then
                // creates nothing and marks the pool preloaded.
                if (pool.PreloadOverFrames)
                {
                    int perFrameCount = preloadState.PerFrameCount;
                    int perFrameRemaindCount = 0;
                    if (preloadState.RemaindForFramesCount > 0)
                    {
                        perFrameRemaindCount = 1;
                        preloadState.RemaindForFramesCount -= perFrameRemaindCount;
                    }
                    int preloadCount = perFrameCount + perFrameRemaindCount;
                    pool.Preload(preloadCount);
                }
                else
                {
                    // Asks for everything at once. The pool is marked preloaded on the following
                    // frame, when the call finds nothing left.
                    pool.Preload();
                }
                preloadState.PreloadedFrames++;
                // Each pool is counted once, on the pass that marks it preloaded, since preloaded
                // pools are skipped afterwards.
                if (preloadState.IsPreloaded)
                {
                    preloadedPoolsCount++;
                }
            }
            // With no pools the count is zero already, so preloading ends after one frame.
            if (preloadedPoolsCount == _pools.size)
            {
                _isPreloading = false;
            }
            yield return null;
        }
        _isPreloaded = true;
        OnPreloadingFinished();
    }

    private void ClearPools()
    {
        if (_pools == null)
        {
            return;
        }
        GameObjectPool[] buffer = _pools.buffer;
        for (int i = 0, imax = _pools.size; i < imax; i++)
        {
            GameObjectPool pool = buffer[i];
            pool.ObjectInstantiatedSignal.RemoveListener(PoolObjectInstantiated);
            pool.ObjectDespawnedSignal.RemoveListener(PoolObjectDespawned);
            Transform parent = pool.Parent;
            // Destroying a group also destroys the instances still under it. pool.Clear then sees
            // them as null through Unity's destroyed-object comparison and skips them.
            if (pool.Grouping && parent != null)
            {
                GameObject.DestroyImmediate(parent.gameObject);
            }
            pool.Clear();
        }
    }

    private Transform CreatePoolGroup(string poolName)
    {
        GameObject poolGroupObj = new GameObject();
        // Example: a pool named 'Bullet' gets a child object 'bullet_group' under the manager.
        poolGroupObj.name = string.Format("{0}_group", poolName.ToLower());
        Transform poolGroup = poolGroupObj.transform;
        poolGroup.parent = _cachedTransform;
        return poolGroup;
    }

    private GameObjectPool FindPoolByName(string prefabKey)
    {
        if (_pools == null)
        {
            return null;
        }
        GameObjectPool result = null;
        GameObjectPool[] buffer = _pools.buffer;
        for (int i = 0, imax = _pools.size; i < imax; i++)
        {
            GameObjectPool pool = buffer[i];
            if (pool.Prefab.name.Equals(prefabKey))
            {
                result = pool;
                break;
            }
        }
        return result;
    }

    private GameObjectPool FindPoolByInstanceId(int objectInstanceId)
    {
        if (_pools == null)
        {
            return null;
        }
        GameObjectPool result = null;
        GameObjectPool[] buffer = _pools.buffer;
        for (int i = 0, imax = _pools.size; i < imax; i++)
        {
            GameObjectPool pool = buffer[i];
            if (pool.Contains(objectInstanceId))
            {
                result = pool;
                break;
            }
        }
        return result;
    }

    // Common methods

    private void PoolObjectInstantiated(GameObjectPool pool, Transform instance)
    {
        ReparentPoolObject(pool, instance);
    }
    
    private void PoolObjectDespawned(GameObjectPool pool, Transform instance)
    {
        ReparentPoolObject(pool, instance);
    }
    
    private void ReparentPoolObject(GameObjectPool pool, Transform instance)
    {
        if (instance == null)
        {
            return;
        }
        // Pools without a group parent put their objects directly under the manager.
        instance.parent = pool.Parent ?? _cachedTransform;
    }
    
    private void OnPreloadingStarted()
    {
        if (_preloadingStartedCallback != null)
        {
            _preloadingStartedCallback();
        }
    }
    
    /// <summary> Trigger preloading finished on manager level (pool manager) </summary>
    private void OnPreloadingFinished()
    {
        if (_preloadingFinishedCallback != null)
        {
            _preloadingFinishedCallback();
        }
    }
}
}
