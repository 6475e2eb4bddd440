/*
 * Keeps per-image cache state, built from grid metrics that the constructor only stores, with a
 * nested buffer type for entry data. Separate lock objects exist for general state and for
 * decryption.
 */
using System;
using System.Collections.Generic;

internal sealed partial class ImageCache
{
    private ImageCacheEntry[] _entries;
    private Dictionary<int, ImageCacheEntry> _pendingEntries;
    private volatile bool _disableDecryption;
    private GridMetrics _metrics;
    private Dictionary<int, WeakReference> _loadedObjects;
    private object _lockingObject;
    private int _lastRawDataSize;
    private object[] _lastRawDataBytes;
    private int _lastRawDataBytesCnt;

    private readonly object _lockDecryption = new object();

    public ImageCache(GridMetrics metrics)
    {
        _metrics = metrics;
    }

    private sealed partial class CacheEntryBuffer
    {
        public byte[] Data;
        public bool IsValid;

        /// <summary>
        /// Assigns no field directly; all four arguments are handed to AddField.
        /// </summary>
        public CacheEntryBuffer(byte[] data, int lenNow, int totalLenEstimate, bool isValid)
        {
            AddField(data, lenNow, totalLenEstimate, isValid);
        }
    }
}
