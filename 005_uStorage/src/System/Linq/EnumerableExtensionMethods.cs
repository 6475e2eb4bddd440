/*
 * Runs the action on each item in order, right away, and returns the same source so calls can
 * chain; a null action throws before any item is visited.
 */
using System.Collections.Generic;

namespace System.Linq
{
    public static class EnumerableExtensionMethods
    {
        public static IEnumerable<T> ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            foreach (T item in source)
            {
                action(item);
            }

            return source;
        }
    }
}
