/*
 * Holds the state for scheduling album imports: a map from each import task to its live album,
 * busy and scheduled flags, an import scope, and a Schedule built in the constructor around a run
 * callback. Nested types group one import's source files, destination files and pictures, and hold
 * shared callback delegates.
 */
using System;
using System.Collections.Generic;
using FluentScheduler;
using Calretec.BusinessLogic.FileImporter;
using uStorage.Data;

internal sealed partial class AlbumImportScheduler
{
    /// <summary>
    /// Volatile, so a write on one thread is seen by reads on other threads without a lock.
    /// </summary>
    private volatile bool busy;

    private readonly ImportScopeMini importScope;

    private readonly Dictionary<ImportTaskMini, LiveAlbum> albumsByTask;

    private bool scheduled;

    /// <summary>
    /// Static, so this list is shared by every scheduler instance rather than kept per instance.
    /// </summary>
    private static readonly List<int> pendingIds = new List<int>();

    private readonly Schedule schedule;

    public AlbumImportScheduler()
    {
        albumsByTask = new Dictionary<ImportTaskMini, LiveAlbum>();
        importScope = new ImportScopeMini();
        // The ??= stores the callback delegate in a static field on first construction, so later
        // instances reuse that same delegate.
        schedule = new Schedule(new System.Action(agr), ScheduleCallbacks.scheduleAction ??= new Action<RunSpecifier>(ScheduleCallbacks.Instance.aha));
    }

    private sealed class ImportBatch
    {
        public List<string> sourceFiles = new List<string>();

        public List<string> destinationFiles = new List<string>();

        public List<PictureFile> pictures = new List<PictureFile>();
    }

    [Serializable]
    private sealed partial class ScheduleCallbacks
    {
        public static readonly ScheduleCallbacks Instance = new ScheduleCallbacks();

        public static Action<RunSpecifier> scheduleAction;

        public static Func<LiveAlbumCondition, string> conditionLabeler;
    }

    private sealed class AlbumHolder
    {
        public LiveAlbum album;
    }
}
