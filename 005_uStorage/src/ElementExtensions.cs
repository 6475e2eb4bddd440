/*
 * Adds predicate-based bulk removal to the ID-keyed object dictionary and returns how many entries
 * were removed.
 */
using System.Collections.Generic;
using System.Linq;
using uStorage.Data;

namespace uStorage
{
    public static class ElementExtensions
    {
        public static int RemoveAll(this Dictionary<int, DbBase> list, System.Predicate<DbBase> match)
        {
            // Matches are copied into a list first because removing from a Dictionary while
            // enumerating it throws.
            var toRemove = list.Where(x => match(x.Value)).ToList();
            toRemove.ForEach(x => list.Remove(x.Key));
            return toRemove.Count;
        }
    }
}
