using System;
using System.Collections.Generic;
using System.Linq;

namespace QUAREVIA.Framework.Core.Utility
{
    /// <summary>
    /// Small queries over sequences and arrays.
    /// </summary>
    public static class EnumerableExtensions
    {
        #region Public methods

        /// <summary>
        /// Returns true when the sequence has no element; enumerates at most one.
        /// </summary>
        public static bool IsEmpty<T>(this IEnumerable<T> source)
        {
            return !source.Any();
        }

        /// <summary>
        /// Returns true when any element matches the predicate.
        /// </summary>
        public static bool Exists<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            return source.Any(predicate);
        }

        /// <summary>
        /// Returns the first element, or the default value when there is none.
        /// </summary>
        public static T GetTheFirstComeAcrossElement<T>(this IEnumerable<T> source, T defaultValue)
        {
            foreach (var element in source)
            {
                return element;
            }
            return defaultValue;
        }

        /// <summary>
        /// Returns true when both arrays are null, or have the same length and equal elements.
        /// </summary>
        public static bool ArrayEquals<T>(this T[] first, T[] second)
        {
            if (first == null || second == null)
            {
                return first == second;
            }
            return first.SequenceEqual(second);
        }

        #endregion
    }
}
