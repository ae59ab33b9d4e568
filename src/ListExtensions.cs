/*
 * Returns the element at an index that the supplied TSRandom draws from the range zero to Count.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ListExtensions
{
    public static T RandomItem<T>(this List<T> items, TSRandom rng)
    {
        int i = rng.RandomRangeInt(0, items.Count);
        T result = items[i];
        return result;
    }
}
