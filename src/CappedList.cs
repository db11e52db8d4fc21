using System.Collections.Generic;

/// <summary>
/// List that keeps at most size items, dropping the oldest (index 0) first. With size 3, pushing
/// 1,2,3,4 leaves 2,3,4.
/// </summary>
public class CappedList<T> : List<T>
{
    private int _size;

    public CappedList(int size)
    {
        _size = size;
    }

    public void Push(T obj)
    {
        // With size zero or less the loop goes on past an empty list, so RemoveAt throws.
        while (Count >= 0 && Count >= _size)
        {
            RemoveAt(0);
        }
        Add(obj);
    }
}
