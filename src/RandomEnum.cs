/*
 * Picks a random value of an enum type, optionally skipping the given values, by filtering the
 * enum's value array.
 */
using System;
using System.Collections.Generic;

public static class RandomEnum
{
    private static readonly Random _random = new Random();

    public static T Of<T>(params T[] exceptedParams)
    {
        if (!typeof(T).IsEnum)
        {
            throw new InvalidOperationException("Must use Enum type");
        }

        var enums = (T[])Enum.GetValues(typeof(T));
        enums = RemoveFromArray(enums, exceptedParams);
        // If every value is excluded, the array is empty and indexing it throws.
        return enums[_random.Next(enums.Length)];
    }

    public static T[] RemoveFromArray<T>(this T[] original, T[] itemsToRemove)
    {
        var list = new List<T>(original);

        for (int i = 0; i < itemsToRemove.Length; i++)
        {
            // Remove drops only the first match for each item, and items that are not present are
            // ignored.
            list.Remove(itemsToRemove[i]);
        }

        return list.ToArray();
    }
}
