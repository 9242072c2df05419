/*
 * Extension reporting whether a value equals its type's default, such as null or 0.
 */
using System.Collections.Generic;

namespace DalriVio.Utilities
{
    public static class TypeHelper
    {
        public static bool IsDefault<T>(this T val)
        {
            return EqualityComparer<T>.Default.Equals(val, default(T));
        }
    }
}
