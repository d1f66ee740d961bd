/*
 * Array helpers that take delegate callbacks. Find and FindAll filter, OrderBy and
 * OrderByDescending sort the array in place, Max and Min pick an element by key, and Select maps
 * elements to keys. The sorts are quadratic exchange sorts that call the key selector twice per
 * comparison.
 */
using System;
using System.Collections.Generic;

public class ArrayHelper{

	public ArrayHelper () {
	
	}

    public delegate bool FindHandler<T>(T item);
    public static T Find<T>(T[] array, FindHandler<T> handler)
    {
        foreach (T item in array)
        {
            if (handler(item))
            {
                return item;
            }
        }

        // For value types this returns the type's default, such as 0, which cannot be told apart
        // from a match equal to that value.
        return default(T); // null
    }

    public static T[] FindAll<T>(T[] array, FindHandler<T> handler)
    {
        List<T> list = new List<T>();
        foreach (T item in array)
        {
            if (handler(item))
            {
                list.Add(item);
            }
        }

        // Gives null rather than an empty array when nothing matches, so callers must check for
        // null.
        return list.Count > 0 ? list.ToArray() : null;
    }

    public delegate TKey SelectHandler<T, TKey>(T sourceObj);
    public static void OrderBy<T, TKey>(T[] array, SelectHandler<T, TKey> handler) where TKey : IComparable, IComparable<TKey>
    {
        // Each position i ends up holding the smallest remaining key; for keys 3,1,2: i=0 swaps to
        // 1,3,2, then i=1 swaps to 1,2,3. The order is not stable: for 2a,2b,1 the first pass
        // gives 1,2b,2a.
        for (int i = 0; i < array.Length - 1; ++i)
        {
            for (int j = i + 1; j < array.Length; ++j)
            {
                if (handler(array[i]).CompareTo(handler(array[j])) > 0)
                {
                    T temp = array[i];
                    array[i] = array[j];
                    array[j] = temp;
                }
            }
        }
    }

    public static void OrderByDescending<T, TKey>(T[] array, SelectHandler<T, TKey> handler) where TKey : IComparable, IComparable<TKey>
    {
        for (int i = 0; i < array.Length - 1; ++i)
        {
            for (int j = i + 1; j < array.Length; ++j)
            {
                // The mirror of OrderBy: it swaps when the earlier key is smaller, so larger keys
                // move to the front.
                if (handler(array[i]).CompareTo(handler(array[j])) < 0)
                {
                    T temp = array[i];
                    array[i] = array[j];
                    array[j] = temp;
                }
            }
        }
    }

    public static T Max<T, TKey>(T[] array, SelectHandler<T, TKey> handler) where TKey : IComparable, IComparable<TKey>
    {
        // Starts from the first element, so an empty array throws IndexOutOfRangeException, and on
        // equal keys the earliest element wins.
        T maxObj = array[0];
        for (int i = 1; i < array.Length; ++i)
        {
            if (handler(array[i]).CompareTo(handler(maxObj)) > 0)
            {
                maxObj = array[i];
            }
        }
        return maxObj;
    }

    public static T Min<T, TKey>(T[] array, SelectHandler<T, TKey> handler) where TKey : IComparable, IComparable<TKey>
    {
        // minObj holds the smallest element found so far; ties keep the earliest element.
        T minObj = array[0];
        for (int i = 1; i < array.Length; ++i)
        {
            if (handler(array[i]).CompareTo(handler(minObj)) < 0)
            {
                minObj = array[i];
            }
        }
        return minObj;
    }

    public static TKey[] Select<T, TKey>(T[] array, SelectHandler<T, TKey> handler)
    {
        // The output has the same length and order as the input, with one key per element.
        TKey[] keys = new TKey[array.Length];
        for (int i = 0; i < array.Length; ++i)
        {
            keys[i] = handler(array[i]);
        }

        return keys;
    }
}
