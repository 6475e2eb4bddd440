/*
 * Loads covers for navigation nodes off the UI thread and applies them on the UI thread.
 * LoadCoverAsync looks up a folder's cover object id, reads the bitmap or thumbnail while holding
 * a slot of a concurrency limit, and queues a CoverRequest in _pendingQueries.
 * ReadCoverDispatcherLoop dequeues requests, builds image sources and updates the CoverTarget and
 * node, but only if the target still shows the request's path. FolderState gathers folders so that
 * QueryCoverFilesAsync can resolve their cover ids in one database call once the set stops
 * growing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using uCoreServices.Logger;
using uStorage;
using uStorage.Data;
using static uStorage.DB;
using Windows.Graphics.Imaging;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using Calretec.WinUI.LibraryNavigation;
using GraphicProcessor.GDI;
using SystemThread = System.Threading;
using WpfBitmapSource = System.Windows.Media.Imaging.BitmapSource;

internal sealed partial class CoverCache
{
    // Set while a dispatcher drain is running.
    private int _workerCount;
    /// <summary>
    /// The batch that new folders currently join; QueryCoverFilesAsync clears it under
    /// _folderStateLock.
    /// </summary>
    private FolderState? _folderState;
    private DispatcherQueue? _dispatcherQueue;
    // Finished cover work waiting to be applied on the UI thread.
    private readonly ConcurrentQueue<CoverRequest> _pendingQueries = new();
    /// <summary>
    /// Guards _folderState and every FolderState.Folders, which are touched from thread-pool
    /// continuations.
    /// </summary>
    private readonly object _folderStateLock = new();
    /// <summary>
    /// A ConditionalWeakTable entry does not keep its node alive, so a target is collected together
    /// with its node.
    /// </summary>
    private readonly ConditionalWeakTable<NavigationNodeViewModel, CoverTarget> _targetsByNode = new();
    /// <summary>
    /// Caps concurrent bitmap and thumbnail reads at the processor count.
    /// </summary>
    private readonly SystemThread.SemaphoreSlim _tableReadSlot = new(Environment.ProcessorCount);
    /// <summary>
    /// A 12 ms budget in Stopwatch ticks; for example, a frequency of 10,000,000 gives 120,000
    /// ticks.
    /// </summary>
    private static readonly long DispatcherChunkTicks = Stopwatch.Frequency * 12 / 1000;

    private async Task LoadCoverAsync(CoverKey key, CoverTarget target, NavigationNodeViewModel node)
    {
        // ObjectId 0 means no cover; non-folder nodes keep it.
        CoverLookup lookup = new() { Key = key, ObjectId = 0 };
        if (lookup.Key.TreeNode is VirtualFolderNode folder && folder.Object is FirstPath firstPath) {
            try {
                Dictionary<int, int> coverIds = await GetCoverIds(firstPath).ConfigureAwait(false);
                // If the lookup throws, or the folder is missing from the map, ObjectId stays or
                // becomes 0.
                coverIds.TryGetValue(firstPath.ObjID, out lookup.ObjectId);
            }
            catch {
            }
            // The target was given another path while awaiting, so this result is dropped without
            // queuing.
            if (!string.Equals(target.Path, lookup.Key.Path, StringComparison.Ordinal)) {
                return;
            }
            // The cover shown already matches this folder; only the target state needs confirming.
            if (lookup.ObjectId == target.ObjectId && lookup.Key.Size == target.Size && node.Cover != null) {
                // Unchanged with a null bitmap makes the dispatcher update the target state but
                // leave node.Cover alone.
                _pendingQueries.Enqueue(new CoverRequest(
                    node,
                    target,
                    lookup.Key.Path,
                    null,
                    lookup.ObjectId,
                    lookup.Key.Size,
                    true
                ));
                TryStartSharedDrain();
                return;
            }
        }
        SoftwareBitmap? bitmap = null;
        // The slot is released in finally, so a failed read does not keep a slot taken.
        await _tableReadSlot.WaitAsync().ConfigureAwait(false);
        try {
            try {
                // A folder with ObjectId 0 queues a null bitmap, which clears node.Cover when
                // applied.
                if (lookup.Key.TreeNode is VirtualFolderNode) {
                    if (lookup.ObjectId != 0) {
                        bitmap = await Task.Run<SoftwareBitmap?>(lookup.LoadCoverBitmap).ConfigureAwait(false);
                    }
                }
                else {
                    WpfBitmapSource? source = await Task.Run<WpfBitmapSource?>(lookup.LoadThumbnail).ConfigureAwait(false);
                    // Placeholder thumbnails are skipped, so the node ends up with no cover.
                    if (source != null && !GDITools.GetIsPlaceholder(source)) {
                        bitmap = GDITools.ConvertBitmapSourceToSoftwareBitmap(source);
                    }
                }
            }
            catch {
                bitmap?.Dispose();
                bitmap = null;
            }
        }
        finally {
            _tableReadSlot.Release();
        }
        // Queued even when the bitmap is null, so the target is still marked as loaded.
        _pendingQueries.Enqueue(new CoverRequest(
            node,
            target,
            lookup.Key.Path,
            bitmap,
            lookup.ObjectId,
            lookup.Key.Size,
            false
        ));
        TryStartSharedDrain();
    }

    private sealed record CoverRequest(
        NavigationNodeViewModel Node,
        CoverTarget Target,
        string Path,
        SoftwareBitmap? Bitmap,
        int ObjectId,
        int Size,
        bool Unchanged = false
    );

    // Waits until no more folders join the batch, then resolves all their cover ids in one query.
    private async Task<Dictionary<int, int>> QueryCoverFilesAsync(FolderState state) {
        // Polls every 50 ms until the count stays the same across a delay; for example, 3 then 5
        // repeats, and 5 then 5 ends the loop.
        int count;
        int currentCount;
        do {
            lock (_folderStateLock) {
                count = state.Folders.Count;
            }
            await Task.Delay(50).ConfigureAwait(false);
            lock (_folderStateLock) {
                currentCount = state.Folders.Count;
            }
        } while (currentCount != count);
        FirstPath[] folders;
        lock (_folderStateLock) {
            // Cleared before the snapshot, so later folders start a new FolderState instead of
            // joining a query that has already begun.
            _folderState = null;
            folders = state.Folders.Values.ToArray();
        }
        // The result is read by folder ObjID in LoadCoverAsync.
        return DBInstance.Executor.Folders_GetCoverFiles(folders);
    }

    private sealed record CoverKey(string Path, object TreeNode, double Scale, int Size);

    private sealed class FolderState
    {
        internal Task<Dictionary<int, int>>? CoverFilesTask;
        internal readonly Dictionary<int, FirstPath> Folders = [];
    }

    // Applies queued covers on the UI thread, yielding once the time budget is spent.
    private async void ReadCoverDispatcherLoop() {
        // The budget includes time spent awaiting SetBitmapAsync.
        long start = Stopwatch.GetTimestamp();
        try {
            try {
                while (_pendingQueries.TryDequeue(out CoverRequest? request)) {
                    ImageSource? cover = null;
                    try {
                        if (request.Bitmap != null) {
                            SoftwareBitmapSource source = new();
                            await source.SetBitmapAsync(request.Bitmap);
                            cover = source;
                        }
                    }
                    catch {
                        // On failure, cover stays null, so a matching request clears the node's
                        // cover.
                        request.Bitmap?.Dispose();
                    }
                    // A request for a path the target no longer shows is stale.
                    if (string.Equals(request.Target.Path, request.Path, StringComparison.Ordinal)) {
                        request.Target.IsPlaceholder = false;
                        request.Target.IsLoaded = true;
                        request.Target.ObjectId = request.ObjectId;
                        request.Target.Size = request.Size;
                        if (!request.Unchanged) {
                            request.Node.Cover = cover;
                        }
                    }
                    // Checked after each request, so every run applies at least one.
                    if (Stopwatch.GetTimestamp() - start > DispatcherChunkTicks) {
                        break;
                    }
                }
            }
            catch (Exception e) {
                Logger.Append($"Cover bitmap retrieval failed: {e}");
            }
        }
        finally {
            // Reset before checking the queue, so requests that arrived during this run can get a
            // new drain.
            Interlocked.Exchange(ref _workerCount, 0);
            if (!_pendingQueries.IsEmpty) {
                TryStartSharedDrain();
            }
        }
    }

    private sealed partial class CoverLookup
    {
        public int ObjectId;
        public CoverKey Key = null!;
    }

    private sealed class CoverTarget
    {
        /// <summary>
        /// The path the target currently stands for; requests carrying another path are stale.
        /// </summary>
        internal string? Path;
        internal bool IsPlaceholder;
        internal bool IsLoaded;
        /// <summary>
        /// ObjectId and Size of the last applied cover, compared in LoadCoverAsync to skip
        /// reloading.
        /// </summary>
        internal int ObjectId;
        internal int Size;
    }
}
