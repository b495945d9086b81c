/*
 * Returns the largest selected value, or defaultValue for an empty list, where Enumerable.Max
 * would throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LorsaFen.App.Helpers
{
    public static class CollectionExtensions
    {
        public static int MaxOrDefault<T>(this IList<T> collection, Func<T, int> selector, int defaultValue)
        {
            if (collection.Count > 0) return collection.Max(selector);

            return defaultValue;
        }
    }
}
