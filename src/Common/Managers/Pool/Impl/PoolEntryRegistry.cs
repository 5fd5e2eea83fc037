/*
 * Stores a pool's entries in one list, each tagged idle (Pool) or spawned (Spawn), with a running
 * count and a cursor for each tag. The counts change only in AddPoolEntry and ReplacePoolEntry.
 * Entries must enter and change tag through these two methods, or TotalCount drifts from the list
 * size and breaks Find's loop bound. Each tag change advances the cursor of the tag the entry
 * left, so later searches start further along the list.
 */
using UnityEngine;
using Common.Managers.Pool.Types.Enum;
using Common.Tools.Collections.List;

namespace Common.Managers.Pool.Impl
{
public class PoolEntryRegistry
{
    private BetterList<PoolEntry> _entries; //!< Pool entries array
    private int                   _poolCount;
    private int                   _spawnCount;
    private int                   _poolCursor;
    private int                   _spawnCursor;
    
    public BetterList<PoolEntry> Entries     { get { return _entries; } }
    public int PoolCount                     { get { return _poolCount; } }
    public int SpawnCount                    { get { return _spawnCount; } }
    public int TotalCount                    { get { return _poolCount + _spawnCount; } }
    
    public PoolEntryRegistry()
    {
        _entries = new BetterList<PoolEntry>();
        _poolCount = 0;
        _spawnCount = 0;
        _poolCursor = 0;
        _spawnCursor = 0;
    }
    
    /// <summary>
    /// Counts and cursors return to zero along with the list, keeping Find's loop bound in step
    /// with the entries.
    /// </summary>
    public void Clear()
    {
        if (_entries != null)
        {
            _entries.Release();
        }
        _poolCount = 0;
        _spawnCount = 0;
        _poolCursor = 0;
        _spawnCursor = 0;
    }
    
    public PoolEntry AddPoolEntry(Transform objectInstance)
    {
        PoolEntry entry = CreateEntry(objectInstance);
        AddPoolEntry(entry);
        return entry;
    }
    
    /// <summary>
    /// Every added entry becomes idle whatever tag it carried, and the idle count rises with it.
    /// </summary>
    public void AddPoolEntry(PoolEntry entry)
    {
        entry.Tag = PoolEntryTag.Pool;
        _poolCount++;
        if (_entries == null)
        {
            _entries = new BetterList<PoolEntry>();
        }
        _entries.Add(entry);
    }
    
    /// <summary>
    /// Stamps Time.time, which Find compares with the pending time. Moving to Spawn advances the
    /// pool cursor and moving to Pool advances the spawn cursor, each wrapping to 0 past the last
    /// index; with 3 entries, a cursor at 2 goes to 0. Any other tag is only set and stamped.
    /// </summary>
    public void ReplacePoolEntry(PoolEntry entry, PoolEntryTag tag)
    {
        if (entry == null)
        {
            return;
        }
        entry.Tag = tag;
        entry.Timestamp = Time.time;
        switch (tag)
        {
            case PoolEntryTag.Spawn:
            {
                _poolCount--;
                _spawnCount++;
                _poolCursor++;
                if (_poolCursor > _entries.size - 1)
                {
                    _poolCursor = 0;
                }
                break;
            }
            
            case PoolEntryTag.Pool:
            {
                _poolCount++;
                _spawnCount--;
                _spawnCursor++;
                if (_spawnCursor > _entries.size - 1)
                {
                    _spawnCursor = 0;
                }
                break;
            }
        }
    }
    
    /// <summary>
    /// The tag stays None until AddPoolEntry sets it, and Timestamp stays 0 until the first tag
    /// change.
    /// </summary>
    public PoolEntry CreateEntry(Transform objectInstance)
    {
        PoolEntry entry = new PoolEntry();
        entry.Id             = objectInstance.GetInstanceID();
        entry.Tag            = PoolEntryTag.None;
        entry.ObjectInstance = objectInstance;
        return entry;
    }
    
    /// <summary>
    /// Linear scans like this one return the first match in list order, or null.
    /// </summary>
    public PoolEntry FindFirstById(int id)
    {
        PoolEntry result = null;
        PoolEntry[] buffer = _entries.buffer;
        for (int i = 0, imax = _entries.size; i < imax; i++)
        {
            PoolEntry entry = buffer[i];
            if (entry.Id == id)
            {
                result = entry;
                break;
            }
        }
        return result;
    }

    public PoolEntry FindFirstByTag(PoolEntryTag tag)
    {
        PoolEntry result = null;
        PoolEntry[] buffer = _entries.buffer;
        for (int i = 0, imax = _entries.size; i < imax; i++)
        {
            PoolEntry entry = buffer[i];
            if (entry.Tag == tag)
            {
                result = entry;
                break;
            }
        }
        return result;
    }
    
    public PoolEntry FindFirstByIdAndTag(int id, PoolEntryTag tag)
    {
        PoolEntry result = null;
        PoolEntry[] buffer = _entries.buffer;
        for (int i = 0, imax = _entries.size; i < imax; i++)
        {
            PoolEntry entry = buffer[i];
            if (entry.Id == id  &&  entry.Tag == tag)
            {
                result = entry;
                break;
            }
        }
        return result;
    }
    
    /// <summary>
    /// Visits up to TotalCount slots, starting at the tag's cursor (or at 0 when useCursor is
    /// false) and wrapping past the end. It returns the first entry with the tag whose age reaches
    /// pendingTime, else the first entry with the tag it saw, else null. Example: pendingTime 0.5,
    /// cursor on A despawned 0.2 s ago, then B despawned 1 s ago, returns B. The stored cursor is
    /// not moved here.
    /// </summary>
    public PoolEntry Find(PoolEntryTag tag, bool useCursor, float pendingTime = 0f)
    {
        // Define cursor
        int cursor = 0;
        switch (tag)
        {
            case PoolEntryTag.Pool:
            {
                cursor = _poolCursor;
                break;
            }
            
            case PoolEntryTag.Spawn:
            {
                cursor = _spawnCursor;
                break;
            }
        }

        if (!useCursor)
        {
            cursor = 0;
        }
        
        PoolEntry[] buffer = _entries.buffer;
        PoolEntry firstResult = null, secondResult = null;
        for (int i = 0, imax = _poolCount + _spawnCount; i < imax; i++)
        {
            if (cursor > _entries.size - 1)
            {
                cursor = 0;
            }
            PoolEntry entry = buffer[cursor];
            if (entry.Tag == tag)
            {
                if (firstResult == null)
                {
                    firstResult = entry;
                }
                // An entry never re-tagged has timestamp 0, so its age is the whole of Time.time.
                float time = Time.time - entry.Timestamp;
                if (time >= pendingTime)
                {
                    secondResult = entry;
                    break;
                }
            }
            
            cursor++;
        }
        
        PoolEntry result = secondResult ?? firstResult;
        return result;
    }
}
}
