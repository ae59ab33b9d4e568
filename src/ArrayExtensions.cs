/*
 * Returns a random element of the array, using either Unity's shared random generator or a
 * supplied TSRandom instance.
 */
using System;

public static class ArrayExtensions
{
    public static T RandomItem<T>(this T[] items)
    {
        int i = UnityEngine.Random.Range(0, items.Length);
        T result = items[i];
        return result;
    }

    public static T RandomItem<T>(this T[] items, TSRandom rng)
    {
        int i = rng.RandomRangeInt(0, items.Length);
        T result = items[i];
        return result;
    }
}
