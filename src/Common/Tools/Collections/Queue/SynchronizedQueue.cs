using System.Collections.Generic;

namespace Common.Tools.Collections.Queue
{
/// <summary>
/// Queue that may be filled on one thread and emptied on another; every call takes the lock.
/// </summary>
public class SynchronizedQueue<T>
{
    private readonly Queue<T> _queue = new Queue<T>();

    public int Count
    {
        get { lock (_queue) { return _queue.Count; } }
    }

    public void Enqueue(T item)
    {
        lock (_queue)
        {
            _queue.Enqueue(item);
        }
    }

    public bool TryDequeue(out T item)
    {
        lock (_queue)
        {
            if (_queue.Count == 0)
            {
                item = default(T);
                return false;
            }
            item = _queue.Dequeue();
            return true;
        }
    }

    public void Clear()
    {
        lock (_queue)
        {
            _queue.Clear();
        }
    }
}
}
