/*
 * Extension helpers that always copy into new arrays. Slice takes elements from startIndex up to
 * but excluding endIndex, and ConcatArray appends one array after another.
 */
using System;

namespace DalriVio.Utilities
{
    public static class ArrayHelper
    {
        public static T[] Slice<T>(this T[] sourceArray, int startIndex, int endIndex)
        {
            // Indices are clamped to the array, and endIndex never falls below startIndex, so
            // Slice(arr, 8, 3) on a 5-element array yields an empty array.
            startIndex = Math.Max(Math.Min(startIndex, sourceArray.Length), 0);
            endIndex = Math.Max(Math.Min(endIndex, sourceArray.Length), startIndex);

            var slice = new T[endIndex - startIndex];
            Array.Copy(sourceArray, startIndex, slice, 0, slice.Length);

            return slice;
        }

        public static T[] ConcatArray<T>(this T[] sourceArray, T[] extraArray)
        {
            var newArray = new T[sourceArray.Length + extraArray.Length];
            Array.Copy(sourceArray, newArray, sourceArray.Length);
            Array.Copy(extraArray, 0, newArray, sourceArray.Length, extraArray.Length);
            return newArray;
        }
    }
}
