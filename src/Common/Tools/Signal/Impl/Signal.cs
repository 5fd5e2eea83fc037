/*
 * Five event classes, for zero to four arguments, share one pattern. Listeners sit in a list in
 * the order added, and a listener already present, judged by delegate equality, is not added
 * again. Dispatch walks a copy of the list, so a listener added during a dispatch waits for the
 * next one, and each entry is checked against the live list before it is called.
 */
using System;
using System.Collections.Generic;

namespace Common.Tools.Signal.Impl
{
/// <summary>
/// Event without arguments; listeners are called in the order they were added, and a listener
/// removed during a dispatch is not called by it any more.
/// </summary>
public class Signal
{
    private readonly List<Action> _listeners = new List<Action>();

    public void AddListener(Action listener)
    {
        // Delegate equality treats the same method on the same object as one listener, so adding
        // it twice keeps a single entry and one removal drops it.
        if (!_listeners.Contains(listener))
        {
            _listeners.Add(listener);
        }
    }

    public void RemoveListener(Action listener)
    {
        _listeners.Remove(listener);
    }

    public void RemoveAllListeners()
    {
        _listeners.Clear();
    }

    public void Dispatch()
    {
        // The copy lets listeners add or remove listeners without breaking the loop.
        foreach (Action listener in _listeners.ToArray())
        {
            // Skips a listener removed earlier in this dispatch: with [A, B], if A removes B, B is
            // not called. If A removes B and adds it back, B sits at the end of the list but is
            // still called once, in its old place.
            if (_listeners.Contains(listener))
            {
                listener();
            }
        }
    }
}

/// <summary>
/// Event with one argument.
/// </summary>
public class Signal<T>
{
    private readonly List<Action<T>> _listeners = new List<Action<T>>();

    public void AddListener(Action<T> listener)
    {
        if (!_listeners.Contains(listener))
        {
            _listeners.Add(listener);
        }
    }

    public void RemoveListener(Action<T> listener)
    {
        _listeners.Remove(listener);
    }

    public void RemoveAllListeners()
    {
        _listeners.Clear();
    }

    public void Dispatch(T arg)
    {
        // Same copy-and-check walk as the argument-free Signal, so the same rules on adding and
        // removing during a dispatch hold.
        foreach (Action<T> listener in _listeners.ToArray())
        {
            if (_listeners.Contains(listener))
            {
                listener(arg);
            }
        }
    }
}

/// <summary>
/// Event with two arguments.
/// </summary>
public class Signal<T1, T2>
{
    private readonly List<Action<T1, T2>> _listeners = new List<Action<T1, T2>>();

    public void AddListener(Action<T1, T2> listener)
    {
        if (!_listeners.Contains(listener))
        {
            _listeners.Add(listener);
        }
    }

    public void RemoveListener(Action<T1, T2> listener)
    {
        _listeners.Remove(listener);
    }

    public void RemoveAllListeners()
    {
        _listeners.Clear();
    }

    public void Dispatch(T1 arg1, T2 arg2)
    {
        foreach (Action<T1, T2> listener in _listeners.ToArray())
        {
            if (_listeners.Contains(listener))
            {
                listener(arg1, arg2);
            }
        }
    }
}

/// <summary>
/// Event with three arguments.
/// </summary>
public class Signal<T1, T2, T3>
{
    private readonly List<Action<T1, T2, T3>> _listeners = new List<Action<T1, T2, T3>>();

    public void AddListener(Action<T1, T2, T3> listener)
    {
        if (!_listeners.Contains(listener))
        {
            _listeners.Add(listener);
        }
    }

    public void RemoveListener(Action<T1, T2, T3> listener)
    {
        _listeners.Remove(listener);
    }

    public void RemoveAllListeners()
    {
        _listeners.Clear();
    }

    public void Dispatch(T1 arg1, T2 arg2, T3 arg3)
    {
        // Contains is a linear search, so a dispatch to n listeners costs about n squared
        // comparisons.
        foreach (Action<T1, T2, T3> listener in _listeners.ToArray())
        {
            if (_listeners.Contains(listener))
            {
                listener(arg1, arg2, arg3);
            }
        }
    }
}

/// <summary>
/// Event with four arguments; the last one may be left out and then has its default value.
/// </summary>
public class Signal<T1, T2, T3, T4>
{
    private readonly List<Action<T1, T2, T3, T4>> _listeners = new List<Action<T1, T2, T3, T4>>();

    public void AddListener(Action<T1, T2, T3, T4> listener)
    {
        if (!_listeners.Contains(listener))
        {
            _listeners.Add(listener);
        }
    }

    public void RemoveListener(Action<T1, T2, T3, T4> listener)
    {
        _listeners.Remove(listener);
    }

    public void RemoveAllListeners()
    {
        _listeners.Clear();
    }

    /// <summary>
    /// Callers may pass three arguments; listeners then receive default(T4), such as null for a
    /// reference type or 0 for an int.
    /// </summary>
    public void Dispatch(T1 arg1, T2 arg2, T3 arg3, T4 arg4 = default(T4))
    {
        foreach (Action<T1, T2, T3, T4> listener in _listeners.ToArray())
        {
            if (_listeners.Contains(listener))
            {
                listener(arg1, arg2, arg3, arg4);
            }
        }
    }
}
}
