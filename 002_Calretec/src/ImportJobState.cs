/*
 * Holds the shared state of one import run: counters, known pictures, drives, events, messages and
 * the concurrent bags that gather discovered, removable and imported files. The constructor stores
 * the job, request, result and interaction first, then runs ReadLibraryState in a read session on
 * the database, so that method already sees those four fields set. The concurrent bags and
 * processedIds take additions from several threads safely by themselves. The plain lists,
 * dictionaries and counters have no locking of their own, with syncRoot offered as a lock object.
 * isFinished is volatile, so a write from one thread is visible to readers on others.
 */
using System.Collections.Generic;
using uStorage.Data;

internal sealed partial class ImportJobState
{
    public bool stopRequested;

    public int totalCount;

    public long totalBytes;

    /// <summary>
    /// Has no initializer, so it is null until some code assigns it.
    /// </summary>
    public HashSet<PictureFile> knownPictures;

    public int importedCount;

    public int skippedCount;

    public int failedCount;

    public int duplicateCount;

    public int removedCount;

    public int updatedCount;

    public int newCount;

    public int progressStep;

    public volatile bool isFinished;

    /// <summary>
    /// Also has no initializer and is null until assigned.
    /// </summary>
    public Dictionary<string, List<Event>> eventsByDrive;

    public string statusMessage = string.Empty;

    public bool isEnabled = true;

    public readonly System.Collections.Generic.List<string> messages = new global::System.Collections.Generic.List<string>();

    public readonly System.Collections.Concurrent.ConcurrentBag<global::uCoreServices.FAL.FileInfoExt> discoveredFiles = new global::System.Collections.Concurrent.ConcurrentBag<global::uCoreServices.FAL.FileInfoExt>();

    public readonly System.Collections.Concurrent.ConcurrentBag<global::uStorage.Data.RemovableFile> removableFiles = new global::System.Collections.Concurrent.ConcurrentBag<global::uStorage.Data.RemovableFile>();

    public readonly System.Collections.Concurrent.ConcurrentBag<global::uStorage.Data.PictureFile> importedFiles = new global::System.Collections.Concurrent.ConcurrentBag<global::uStorage.Data.PictureFile>();

    public readonly System.Collections.Generic.List<global::uStorage.Data.Event> events = new global::System.Collections.Generic.List<global::uStorage.Data.Event>();

    /// <summary>
    /// Filled once by GetDrivesInfo as the object is created, before the constructor body runs.
    /// </summary>
    public readonly global::System.Collections.Generic.Dictionary<string, global::uCoreServices.FAL.DriveInfoExt> drives = global::uCoreServices.FAL.DriveInfoExt.GetDrivesInfo();

    /// <summary>
    /// A ConcurrentDictionary with byte values, the usual way to get a thread-safe set of ids.
    /// </summary>
    public readonly System.Collections.Concurrent.ConcurrentDictionary<int, byte> processedIds = new global::System.Collections.Concurrent.ConcurrentDictionary<int, byte>();

    public readonly object syncRoot = new object();

    private readonly global::Calretec.BusinessLogic.Import.Job_Import job;

    private readonly global::Calretec.BusinessLogic.Import.ImportRequest request;

    private readonly global::Calretec.BusinessLogic.Import.ImportResult result;

    private readonly global::Calretec.BusinessLogic.Import.IImportInteraction interaction;

    public ImportJobState(global::Calretec.BusinessLogic.Import.Job_Import job_Import, global::Calretec.BusinessLogic.Import.ImportRequest importRequest, global::Calretec.BusinessLogic.Import.ImportResult importResult, global::Calretec.BusinessLogic.Import.IImportInteraction? interactionProvider)
    {
        job = job_Import;
        request = importRequest;
        result = importResult;
        // The ! only suppresses the nullable warning; a null provider is stored unchecked.
        interaction = interactionProvider!;
        // Runs ReadLibraryState inside a read session on the database while the constructor is still
        // running.
        global::uStorage.DBSessionRead.Run(global::uStorage.DB.DBInstance, ReadLibraryState);
    }
}
