/*
 * Keeps reusable instances of one prefab. Spawning hands out an idle instance, or makes a new one
 * while under the count limit, and despawning deactivates an instance and makes it idle again.
 * Entries and their idle and spawned counts live in a PoolEntryRegistry. A PoolPreloadState holds
 * the plan that PreparePreload fills and that Preload works through, possibly over several calls.
 * Two signals report each new instance and each despawn so an owner can reparent them.
 * PreparePreload and Spawn read the configuration properties, so a changed setting only affects
 * calls made after it.
 */
using System;
using UnityEngine;
using Common.Managers.Pool.Types.Enum;
using Common.Tools.Collections.List;
using Common.Tools.Signal.Impl;

namespace Common.Managers.Pool.Impl
{
public class GameObjectPool
{
    // Signals
    public Signal<GameObjectPool, Transform> ObjectInstantiatedSignal; //!< Object instantiated signal
    public Signal<GameObjectPool, Transform> ObjectDespawnedSignal;    //!< Object instance despawned signal

    // Properties
    private string                _name;               //!< Key name
    private Transform             _prefab;             //!< Prefab transform
    private Transform             _parent;             //!< Parent transform
    private bool                  _grouping;           //!< grouping flag
    private bool                  _limitObjects;       //!< limit object flag
    /// <summary>
    /// Reset sets this to -1. It only matters while LimitObjects is true.
    /// </summary>
    private int                   _limitCount;         //!< limit count
    /// <summary>
    /// Chooses what Spawn does when no idle instance exists and the spawned count has reached
    /// LimitCount. Reset makes it Error.
    /// </summary>
    private PoolLimitStrategy     _limitStrategy;      //!< limit strategy
    private int                   _preloadCount;       //!< Count of preload
    private bool                  _preloadOverFrames;  //!< Preload over frames
    private int                   _preloadFrames;      //!< Preload over frames count
    private float                 _preloadDelay;       //!< Preload delay
    /// <summary>
    /// Seconds an entry must have kept its current tag before the registry search prefers it. A
    /// younger match is used only when no older one is found.
    /// </summary>
    private float                 _pendingTime;        //!< Pending time
    // Registry
    private PoolEntryRegistry _registry;     //!< Entries
    // Preload state
    private PoolPreloadState  _preloadState; //!< Preload state
    
    public string Name                    { get { return _name;               } set { _name               = value; } }
    public Transform Prefab               { get { return _prefab;             } set { _prefab             = value; } }
    public Transform Parent               { get { return _parent;             } set { _parent             = value; } }
    public bool Grouping                  { get { return _grouping;           } set { _grouping           = value; } }
    public bool LimitObjects              { get { return _limitObjects;       } set { _limitObjects       = value; } }
    public int LimitCount                 { get { return _limitCount;         } set { _limitCount         = value; } }
    public PoolLimitStrategy LimitStrategy { get { return _limitStrategy;     } set { _limitStrategy      = value; } }
    public int PreloadCount               { get { return _preloadCount;       } set { _preloadCount       = value; } }
    public bool PreloadOverFrames         { get { return _preloadOverFrames;  } set { _preloadOverFrames  = value; } }
    public int PreloadFrames              { get { return _preloadFrames;      } set { _preloadFrames      = value; } }
    public float PreloadDelay             { get { return _preloadDelay;       } set { _preloadDelay       = value; } }
    public float PendingTime              { get { return _pendingTime;        } set { _pendingTime        = value; } }
    public PoolPreloadState PreloadState  { get { return _preloadState;               } }

    public int PoolCount                  { get { return _registry.PoolCount;          } }
    public int SpawnCount                 { get { return _registry.SpawnCount;         } }
    public int TotalCount                 { get { return _registry.TotalCount;         } }

    // Constructors
    
    public GameObjectPool(Transform prefab)
    {
        // Reset runs first because it sets the preload state to null. The state and registry are
        // then created afresh after it.
        Reset();
        _prefab = prefab;
        ObjectInstantiatedSignal = new Signal<GameObjectPool, Transform>();
        ObjectDespawnedSignal    = new Signal<GameObjectPool, Transform>();
        _registry = new PoolEntryRegistry();
        _preloadState = new PoolPreloadState();
    }
    
    // Public methods
    
    public void PreparePreload()
    {
        // The plan is built once, so configuration changed after this call does not change it.
        if (_preloadState.IsPrepared)
        {
            return;
        }
        
        // Works on copies, so the configured values stay as set and only the preload state gets
        // the clamped plan. Example: PreloadCount 10 with limits on and LimitCount 6 gives 6. Over
        // 4 frames that is 1 per frame with a remainder of 2, which the manager hands out as one
        // extra per frame.
        int preloadCount = _preloadCount;
        int preloadFrames = _preloadFrames;
        if (_limitObjects  &&  preloadCount > _limitCount)               
        {
            preloadCount = _limitCount;
        }
        if (_preloadOverFrames)
        {
            // More frames than objects would give zero per frame, so the frame count is cut down
            // to the object count. A zero or negative frame count is then forced to 1 so the
            // division below is defined.
            if (preloadFrames > preloadCount)
            {
                preloadFrames = preloadCount;
            }
            if (preloadFrames <= 0)
            {
                preloadFrames = 1;
            }
            _preloadState.PerFrameCount = preloadCount / preloadFrames;
            _preloadState.RemaindForFramesCount = preloadCount % preloadFrames;
        }
        _preloadState.PreloadCount = preloadCount;
        _preloadState.PreloadFrames = preloadFrames;
        _preloadState.IsPrepared = true;
    }
    
    public int Preload()
    {
        // Asks for the full configured count. The cap inside Preload(int) still limits it to the
        // prepared plan.
        return Preload(_preloadCount);
    }
    
    /// <summary>
    /// Creates up to the requested number of inactive idle instances, capped by what the plan still
    /// allows. The pool is marked preloaded only by a call that creates nothing, so a caller
    /// working over frames needs one extra call after the last batch. If PreparePreload has not
    /// run, the plan count is zero and the first call marks the pool preloaded at once.
    /// </summary>
    public int Preload(int needPreloadCount)
    {
        if (_preloadState.IsPreloaded  ||  needPreloadCount <= 0)
        {
            return 0;
        }
        // Counts spawned instances as well as idle ones. Example: plan 10, 3 instances already
        // spawned and a request of 4 gives min(4, 7) = 4.
        int remaindPreloadCount = _preloadState.PreloadCount - _registry.TotalCount;
        int reallyPreloadCount = Mathf.Max(0, Mathf.Min(needPreloadCount, remaindPreloadCount));
        for (int i = 0; i < reallyPreloadCount; i++)
        {
            Transform objInstance = InstantiateObject();
            _registry.AddPoolEntry(objInstance);
            // Preloaded instances are deactivated so they stay hidden until Spawn activates them.
            if (objInstance != null  &&  objInstance.gameObject.activeSelf)
            {
                objInstance.gameObject.SetActive(false);
            }
        }
        if (reallyPreloadCount == 0)
        {
            _preloadState.IsPreloaded = true;
        }
        else
        {
            _preloadState.PreloadedCount += reallyPreloadCount;
        }
        return reallyPreloadCount;
    }

    public bool Contains(Transform objectInstance)
    {
        if (objectInstance == null)
        {
            return false;
        }
        // Matches by Unity instance id with a linear scan over all entries, idle and spawned
        // alike.
        return Contains(objectInstance.GetInstanceID());
    }
    
    public bool Contains(int objectInstanceId)
    {
        return _registry.FindFirstById(objectInstanceId) != null;
    }
    
    /// <summary>
    /// The parent is assigned after placement, and Transform.parent keeps the world pose, so
    /// position and rotation are in world space.
    /// </summary>
    public Transform Spawn(Transform parent, Vector3 position, Quaternion rotation, bool isActive)
    {
        var obj = Spawn(position, rotation, isActive);
        if (obj == null)
        {
            return null;
        }
        obj.parent = parent;
        return obj;
    }

    public Transform Spawn(Vector3 position, Quaternion rotation, bool isActive)
    {
        var obj = Spawn(false);
        if (obj == null)
        {
            return null;
        }
        obj.position = position;
        obj.rotation = rotation;
        // Activation comes last so the object turns on already at its target pose.
        if (isActive)
        {
            obj.gameObject.SetActive(true);
        }
        return obj;
    }
    
    /// <summary>
    /// Tries an idle entry first, then a new instance when limits are off or the spawned count is
    /// under LimitCount, and otherwise follows the limit strategy. New entries enter the registry
    /// as idle and are switched to spawned below, which keeps both counts consistent.
    /// </summary>
    public Transform Spawn(bool isActive)
    {
        PoolEntry entry = null;
        if (_registry.PoolCount > 0)
        {
            // The search starts at the rotating pool cursor and falls back to any idle entry if
            // none has been idle for PendingTime.
            entry = _registry.Find(PoolEntryTag.Pool, true, _pendingTime);
        }
        else
        if ( ! _limitObjects  ||  (_limitObjects  &&  _registry.SpawnCount < _limitCount))
        {
            entry = _registry.AddPoolEntry(InstantiateObject());
        }
        else
        {
            switch (_limitStrategy)
            {
                // None reports a full pool by returning null instead of throwing.
                case PoolLimitStrategy.None:
                {
                    return null;
                }
                
                case PoolLimitStrategy.Error:
                {
                    throw new Exception(string.Format("Pool max instances limit error, pool prefab: {0}, max instances: {1}, pool count: {2}, spawn count: {3}", _prefab.name, _limitCount, _registry.PoolCount, _registry.SpawnCount));
                }
                
                // Hands out an instance that is already spawned, preferring one spawned at least
                // PendingTime ago. Its tag is already Spawn, so it is not re-tagged and the counts
                // stay the same.
                case PoolLimitStrategy.Recycle:
                {
                    entry = _registry.Find(PoolEntryTag.Spawn, true, _pendingTime);
                    break;
                }
                
                // Grow ignores the limit and adds another instance.
                case PoolLimitStrategy.Grow:
                {
                    entry = _registry.AddPoolEntry(InstantiateObject());
                    break;
                }
            }
        }
        
        Transform result = null;
        if (entry != null)
        {
            if (entry.Tag == PoolEntryTag.Pool)
            {
                _registry.ReplacePoolEntry(entry, PoolEntryTag.Spawn);
                // Newly made instances start inactive like idle ones until activation is requested.
                if (entry.ObjectInstance != null  &&  entry.ObjectInstance.gameObject.activeSelf)
                {
                    entry.ObjectInstance.gameObject.SetActive(false);
                }
            }
            result = entry.ObjectInstance;
            if (isActive)
            {
                entry.ObjectInstance.gameObject.SetActive(true);
            }
        }
        return result;
    }
    
    /// <summary>
    /// Accepts only an instance this pool currently has tagged as spawned. Idle or unknown
    /// instances return false with no side effects. The signal fires after the entry is idle again,
    /// so a listener can move the object back under its group.
    /// </summary>
    public bool Despawn(Transform objectInstance)
    {
        if (objectInstance == null)
        {
            return false;
        }
        var entry = _registry.FindFirstByIdAndTag(objectInstance.GetInstanceID(), PoolEntryTag.Spawn);
        if (entry == null)
        {
            return false;
        }
        objectInstance.gameObject.SetActive(false);
        _registry.ReplacePoolEntry(entry, PoolEntryTag.Pool);
        ObjectDespawnedSignal.Dispatch(this, objectInstance);
        return true;
    }

    /// <summary>
    /// Destroys every instance, idle or spawned, then empties the registry and resets the
    /// configuration. With the prefab now null, any later spawn that needs a new instance throws
    /// from InstantiateObject. Reset also leaves PreloadState null.
    /// </summary>
    public void Clear()
    {
        BetterList<PoolEntry> entries = _registry.Entries;
        PoolEntry[] entriesBuffer = entries.buffer;
        for (int i = 0, imax = entries.size; i < imax; i++)
        {
            PoolEntry entry = entriesBuffer[i];
            Transform objectInstance = entry.ObjectInstance;
            DestroyObject(objectInstance);
        }
        _registry.Clear();
        Reset();
    }

    // Private methods

    private void Reset()
    {
        // Defaults are: limits off, limit -1, Error strategy and no preload. PendingTime is not
        // changed here.
        _name              = string.Empty;
        _prefab            = null;
        _parent            = null;
        _grouping          = false;
        _limitObjects      = false;
        _limitCount        = -1;
        _limitStrategy     = PoolLimitStrategy.Error;
        _preloadCount      = 0;
        _preloadOverFrames = false;
        _preloadFrames     = 0;
        _preloadDelay      = 0;
        _preloadState      = null;
    }
    
    /// <summary>
    /// The name uses the idle count read before the entry is added, so prefab 'Bullet' with 2 idle
    /// entries gives 'Bullet_2'. That count rises and falls, so names can repeat. The signal is
    /// dispatched even when the transform is null.
    /// </summary>
    private Transform InstantiateObject()
    {
        if (_prefab == null)
        {
            throw new Exception(string.Format("Prefab with key: '{0}' not added in the object pool", _name));
        }

        GameObject objInstance = GameObject.Instantiate(_prefab.gameObject);
        
        Transform objTransform = null;
        if (objInstance != null)
        {
            objInstance.name = string.Format("{0}_{1}", _prefab.name, _registry.PoolCount);
            objTransform = objInstance.transform;
        }
        ObjectInstantiatedSignal.Dispatch(this, objTransform);
        return objTransform;
    }

    private void DestroyObject(Transform objectInstance)
    {
        if (objectInstance == null)
        {
            return;
        }
        // DestroyImmediate removes the object at once rather than at the end of the frame.
        GameObject.DestroyImmediate(objectInstance.gameObject);
    }
}
}
