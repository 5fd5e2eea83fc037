/*
 * Keeps two dictionaries that mirror each other, one per direction, so a value of either type
 * finds its partner; every change touches both so they hold the same pairs.
 */
using System.Collections.Generic;

namespace Common.Tools.Collections.Dictionary
{
/// <summary>
/// One-to-one map that is looked up from either side; adding a pair replaces the pairs that
/// held either of its values.
/// </summary>
public class BiDictionary<TFirst, TSecond>
{
    private readonly Dictionary<TFirst, TSecond> _byFirst  = new Dictionary<TFirst, TSecond>();
    private readonly Dictionary<TSecond, TFirst> _bySecond = new Dictionary<TSecond, TFirst>();

    public void Add(TFirst first, TSecond second)
    {
        // Clearing both old pairs first keeps the maps one-to-one and spares Dictionary.Add a
        // duplicate key: with (a, 1) and (b, 2), Add(a, 2) drops both and leaves only (a, 2).
        TryRemoveByFirst(first);
        TryRemoveBySecond(second);
        _byFirst.Add(first, second);
        _bySecond.Add(second, first);
    }

    public bool TryGetByFirst(TFirst first, out TSecond second)
    {
        return _byFirst.TryGetValue(first, out second);
    }

    public bool TryGetBySecond(TSecond second, out TFirst first)
    {
        return _bySecond.TryGetValue(second, out first);
    }

    public bool TryRemoveByFirst(TFirst first)
    {
        TSecond second;
        // Returns false and changes nothing when the key is absent.
        if (!_byFirst.TryGetValue(first, out second))
        {
            return false;
        }
        _byFirst.Remove(first);
        _bySecond.Remove(second);
        return true;
    }

    public bool TryRemoveBySecond(TSecond second)
    {
        TFirst first;
        if (!_bySecond.TryGetValue(second, out first))
        {
            return false;
        }
        _bySecond.Remove(second);
        _byFirst.Remove(first);
        return true;
    }
}
}
