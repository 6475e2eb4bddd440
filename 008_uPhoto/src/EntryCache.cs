/*
 * Holds one ImageCache per GridMetrics value, plus a separate lock object.
 */
using System.Collections.Generic;

internal sealed class EntryCache
{
    private Dictionary<GridMetrics, ImageCache> cachesByMetrics;

    private object syncRoot = new object();
}
