/*
 * Binary search over any IList with a caller-given comparer, plus inclusive key-range queries on a
 * SortedList built on top of it. Range and RangeValue first find the first key not below lower.
 * They then search only from that point for upper, and copy the entries between the two positions.
 * They differ only in whether key/value pairs or bare values are returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class BinarySearchList
{
    /// <summary>
    /// Returns the index of an equal element, or the bitwise complement of the insertion point when
    /// none matches, so a negative result always means not found. The list must be sorted by
    /// comparer within the searched window.
    /// </summary>
    public static int BinarySearch<T>(this IList<T> list, T value, int index, int length, IComparer<T> comparer)
    {
        if (list == null)
        {
            throw new ArgumentNullException("list");
        }

        // A start past the end, or an empty or negative window, is answered as "insert at end"
        // (~Count) without comparing anything.
        if (index >= list.Count)
        {
            return ~list.Count;
        }

        if (index < 0 || length <= 0)
        {
            return ~list.Count;
        }

        // A window running past the end is clipped: Count 5, index 3, length 10 searches only
        // indices 3 and 4.
        if (length + index > list.Count)
        {
            length = list.Count - index;
        }

        var lo = index;
        var hi = index + length - 1;
        while (lo <= hi)
        {
            // Written as lo plus half the gap so that lo + hi cannot overflow int.
            var i = lo + ((hi - lo) >> 1);
            var order = comparer.Compare(list[i], value);

            if (order == 0) return i;
            if (order < 0)
                lo = i + 1;
            else
                hi = i - 1;
        }

        return ~lo;
    }

    public static List<KeyValuePair<K, V>> Range<K, V>(this SortedList<K, V> sortedList, K lower, K upper)
    {
        var list = new List<KeyValuePair<K, V>>();

        // Example: keys 10,20,30,40 with lower 15. The search misses and returns ~1, so the range
        // starts at index 1 (key 20); an exact hit on lower keeps its own index.
        var lowerIndex = BinarySearch(sortedList.Keys, lower, 0, sortedList.Count, sortedList.Comparer);
        if (lowerIndex < 0)
        {
            lowerIndex = ~lowerIndex;
        }

        if (lowerIndex >= sortedList.Count)
        {
            return list;
        }

        var upperIndex = BinarySearch(sortedList.Keys, upper, lowerIndex, sortedList.Count - lowerIndex, sortedList.Comparer);
        // When upper sorts before the key at lowerIndex, its insertion point equals lowerIndex.
        if (upperIndex < 0 && ~upperIndex == lowerIndex)   //no range matched. return empty list.
        {
            return list;
        }

        if (upperIndex < 0)
        {
            // A miss on upper points one past the last key below it, so step back one. With upper
            // 35 on the keys above, ~3 becomes 2 and the result is keys 20 and 30. An exact hit
            // keeps its index, which makes upper inclusive.
            upperIndex = ~upperIndex - 1;
        }

        if (upperIndex >= sortedList.Count)
        {
            upperIndex = sortedList.Count - 1;
        }

        for (var si = lowerIndex; si <= upperIndex; si++)
        {
            list.Add(sortedList.ElementAt(si));
        }
        return list;
    }

    public static List<V> RangeValue<K, V>(this SortedList<K, V> sortedList, K lower, K upper)
    {
        var lowerIndex = BinarySearch(sortedList.Keys, lower, 0, sortedList.Count, sortedList.Comparer);
        if (lowerIndex < 0)
        {
            lowerIndex = ~lowerIndex;
        }

        if (lowerIndex >= sortedList.Count)
        {
            return new List<V>();
        }

        var upperIndex = BinarySearch(sortedList.Keys, upper, lowerIndex, sortedList.Count - lowerIndex, sortedList.Comparer);
        if (upperIndex < 0 && ~upperIndex == lowerIndex)   //no range matched. return empty list.
        {
            return new List<V>();
        }

        if (upperIndex < 0)
        {
            upperIndex = ~upperIndex - 1;
        }

        if (upperIndex >= sortedList.Count)
        {
            upperIndex = sortedList.Count - 1;
        }

        // Capacity is the exact number of matched entries.
        var list = new List<V>(upperIndex - lowerIndex + 1);
        for (var si = lowerIndex; si <= upperIndex; si++)
        {
            list.Add(sortedList.Values.ElementAt(si));
        }
        return list;
    }
}
