/*
 * Records one pooled instance: its id, its idle or spawned tag, and the time of its last tag
 * change.
 */
using UnityEngine;
using Common.Managers.Pool.Types.Enum;

namespace Common.Managers.Pool.Impl
{
public class PoolEntry
{
    public int            Id;
    public PoolEntryTag   Tag;
    public Transform      ObjectInstance;
    public float          Timestamp;
}
}
