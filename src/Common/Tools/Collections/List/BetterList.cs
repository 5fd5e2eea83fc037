/*
 * Growable list with public backing array and count; removal shifts items left so they stay
 * contiguous from index 0.
 */
namespace Common.Tools.Collections.List
{
/// <summary>
/// List that exposes its backing array: buffer holds the items at 0..size-1, so loops can read
/// it without copying.
/// </summary>
public class BetterList<T>
{
    public T[] buffer;
    public int size;

    public T this[int i]
    {
        // No check against size: slots past size read as default, and only an index past the
        // array's length throws.
        get { return buffer[i]; }
        set { buffer[i] = value; }
    }

    public void Add(T item)
    {
        if (buffer == null || size == buffer.Length)
        {
            // The first Add allocates 32 slots and a full array doubles, so the 33rd item resizes
            // it to 64.
            System.Array.Resize(ref buffer, buffer == null ? 32 : buffer.Length * 2);
        }
        buffer[size++] = item;
    }

    public bool Contains(T item)
    {
        return IndexOf(item) >= 0;
    }

    private int IndexOf(T item)
    {
        return buffer == null ? -1 : System.Array.IndexOf(buffer, item, 0, size);
    }

    public bool Remove(T item)
    {
        int index = IndexOf(item);
        if (index < 0)
        {
            return false;
        }
        RemoveAt(index);
        return true;
    }

    public T RemoveAt(int index)
    {
        if (buffer == null || index < 0 || index >= size)
        {
            return default(T);
        }
        T item = buffer[index];
        --size;
        System.Array.Copy(buffer, index + 1, buffer, index, size - index);
        // The freed last slot is reset so no stale reference stays; an out-of-range index returns
        // default instead of throwing.
        buffer[size] = default(T);
        return item;
    }

    public T Pop()
    {
        if (buffer == null || size == 0)
        {
            return default(T);
        }
        T item = buffer[--size];
        buffer[size] = default(T);
        return item;
    }

    public void Clear()
    {
        if (buffer != null)
        {
            // Clear keeps the array for reuse; Release drops it.
            System.Array.Clear(buffer, 0, size);
        }
        size = 0;
    }

    public void Release()
    {
        size = 0;
        buffer = null;
    }
}
}
