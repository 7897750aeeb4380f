/*
 * Adds each item of a sequence to any IList in enumeration order, with one Add call per item.
 */
using System.Collections.Generic;

namespace CalneDor.Core
{
    public static class ListExtensions
    {
        public static void AddRange<T>(this IList<T> list, IEnumerable<T> newItems)
        {
            foreach (var newItem in newItems)
            {
                list.Add(newItem);
            }
        }
    }
}
