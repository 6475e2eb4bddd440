/*
 * Imports a chosen set of picture files into the photo database and groups them into events,
 * reporting each step through an ImportProgress object. ImportFolderToOneEvent runs first: it
 * collects the files and leaves the status at PendingToStart. StartProcessingFiles then feeds
 * every collected file through a dataflow pipeline. There, ImportSingleFile adds or reuses a
 * database record and may copy the file locally, and AddToEvent attaches the result to an event
 * keyed by its first path. Parallel workers share the counters and concurrent bags, which later
 * feed the summary log, the analytics call and, on cancel, the rollback.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;
using GraphicProcessor;
using Calretec.BusinessLogic;
using Calretec.BusinessLogic.Commands;
using Calretec.UI.Jobs;
using uCoreServices.BusinessLogic;
using uCoreServices.FAL;
using uCoreServices.IO;
using uCoreServices.Text;
using uPhoto;
using uStorage;
using uStorage.AppSettings;
using uStorage.Command;
using uStorage.Data;
using uStorage.DB;

namespace uCoreServices;

public class ImportFilesScope
{
    /// <summary>
    /// Database file count taken once before the workers start; added to processedCount and
    /// compared against filesLimit in ImportSingleFile.
    /// </summary>
    private int existingFilesCount;
    private long filesLimit;
    /// <summary>
    /// Snapshot of non-deleted records taken before the import, so ImportSingleFile can tell a true
    /// duplicate from a record that must be undeleted.
    /// </summary>
    private HashSet<PictureFile> existingFiles;
    private int processedCount;
    /// <summary>
    /// These counters are raised with Interlocked from parallel workers and are only read for the
    /// closing log lines.
    /// </summary>
    private int limitSkippedCount;
    private int errorFilesCount;
    private int syncFailedCount;
    private int skippedCount;
    private int rejectedCount;
    private int duplicatesCount;
    private bool copyFromNetwork;
    private int totalCount;
    private int importedCount;
    /// <summary>
    /// Set by a worker on IOException; once the pipeline ends, it makes StartProcessingFiles raise
    /// ShowIOError.
    /// </summary>
    private bool ioErrorOccurred;
    /// <summary>
    /// Filled by ImportFolderToOneEvent; StartProcessingFiles reads it without a check, so
    /// collection has to run first.
    /// </summary>
    private List<FileInfoExt> collectedFiles;
    private string localStorePath = string.Empty;
    private bool allowLocalCopy = true;
    /// <summary>
    /// Replaced by CollectFiles with the root folder's name when importing from
    /// RootImportFolderPath.
    /// </summary>
    private string eventName = TR.General.untitled_event;
    /// <summary>
    /// Folders touched by the collected files; after a finished import they are passed on before
    /// the folder tree is rebuilt.
    /// </summary>
    private List<string> folderPaths = new();

    /// <summary>
    /// Each entry is logged as key, ValueA and ValueB after an import that was not cancelled.
    /// </summary>
    public Dictionary<string, ValuesPair> PerfMap = new();

    /// <summary>
    /// Local copies made during this import; on cancel each one is deleted from disk.
    /// </summary>
    private readonly ConcurrentBag<FileInfoExt> copiedFiles = new();

    /// <summary>
    /// Records for files taken from USB or mobile sources; removed again by
    /// RemoveMemoryCardFileCommand on cancel.
    /// </summary>
    private readonly ConcurrentBag<RemovableFile> removableFiles = new();
    /// <summary>
    /// New or undeleted records; on cancel their links and rows are deleted, otherwise they are
    /// counted for the summary and analytics.
    /// </summary>
    private readonly ConcurrentBag<PictureFile> importedFiles = new();
    /// <summary>
    /// Maps a lower-cased first path to its events; AddToEvent uses the last event in each list and
    /// adds a key when a path is new.
    /// </summary>
    public Dictionary<string,List<Event>> EventMap;
    /// <summary>
    /// Keyed by disk name and used to look up the volume serial of removable sources.
    /// </summary>
    private readonly Dictionary<string, DriveInfoExt> drives = DriveInfoExt.GetDrivesInfo();

    /// <summary>
    /// Events created during this import, removed from the events set if the import is cancelled.
    /// </summary>
    public List<Event> NewEvents = new List<Event>();
    public ImportProgress Progress;


    public ImportFilesScope(ImportProgress progress)
    {
        Progress = progress;
        // EventMap is loaded inside a read session here, so AddToEvent can rely on it being
        // filled.
        DBSessionRead.Run(LoadEventMap);
    }

    /// <summary>
    /// Awaits nothing real, so it completes synchronously; it only counts the files, and
    /// StartProcessingFiles does the import.
    /// </summary>
    public async Task ImportFolderToOneEvent()
    {
        await Task.CompletedTask;
        Progress.ImportStatus = ImportStatus.Collecting;
        Progress.OnSearchingFiles?.Invoke(this, EventArgs.Empty);
        try
        {
            // Both fields go by ref so CollectFiles can fill folderPaths and, for a root folder,
            // replace eventName.
            collectedFiles = CollectFiles(ref folderPaths, ref eventName);
            Progress.OUT_CollectedFiles = collectedFiles.Count;
            Progress.NetworkFiles = collectedFiles.Count(x => x.IsNetwork);
            Progress.RemovableFiles = collectedFiles.Count(x => x.StorageType == FALStorage.usb);
            // Regular files are whatever is neither network nor USB: 10 collected with 3 network
            // and 2 USB gives 5.
            Progress.RegularFiles = collectedFiles.Count - Progress.NetworkFiles - Progress.RemovableFiles;
        }
        catch (ce)
        {
            // A failure while collecting cancels the progress and returns, so the status never
            // reaches PendingToStart.
            Progress.Cancel();
            return;
        }

        Progress.ImportStatus = ImportStatus.PendingToStart;
        Progress.OnWaitingToStart?.Invoke(this, EventArgs.Empty);
    }

    public async Task StartProcessingFiles()
    {
        // If the setting is null, localStorePath stays empty; free space for import is then not
        // measured and the empty path is passed on to the copy decision.
        if (Settings.ProjectSettings.DB.LocalPhotoStorePath != null)
        {
            this.localStorePath = Settings.ProjectSettings.DB.LocalPhotoStorePath;
        }

        // Network files are copied unless the setting is exactly YES.
        this.copyFromNetwork = Settings.ProjectSettings.DB.Import_DoNotCopyFromNetworkShares != Import_DoNotCopyFromNetworkShares.YES;
        {
            Logger.Logger.Append("Xa57mTZwZBk=" + Settings.ProjectSettings.DB.Import_DoNotCopyFromNetworkShares + " | " + this.allowLocalCopy + " | " + this.localStorePath);
        }

        // Free-space logging is best effort: any exception is logged and the import goes on.
        try
        {
            DriveInfo di1 = new(new DirectoryInfo(AppSetting.RootPath).Root.Name);
            var freeSpaceConfigured = di1.TotalFreeSpace.Format_FileSize();
            var freeSpaceForImport = string.Empty;
            if (!string.IsNullOrEmpty(this.localStorePath))
            {
                DirectoryInfo d2 = new(this.localStorePath);
                DriveInfo di2 = new(d2.Root.Name);
                freeSpaceForImport = di2.TotalFreeSpace.Format_FileSize();
            }

            Logger.Logger.Append("vZjAT7IRELU=" + freeSpaceConfigured + " | " + freeSpaceForImport);
        }
        catch (Exception e)
        {
            Logger.Logger.Append(e.ToString());
        }
        // A handler that returns false ends the import before any database work; with no handler,
        // the import proceeds.
        if (Progress.OnIsAllowedToStartImport != null && Progress.OnIsAllowedToStartImport(this, collectedFiles, this.localStorePath) == false)
        {
            Logger.Logger.Append("q7mlofZjTPY=");
            return;
        }

        this.filesLimit = DistanceService.uk();
        // The count and snapshot are read once, before the workers start, so every worker compares
        // against the state from before this import.
        using (new DBSessionRead())
        {
             this.existingFilesCount = DBInstance.Executor.GetFilesCount();
             this.existingFiles = DBInstance.Executor.GetPictureFiles_NotDeleted().ToHashSet();
        }
        // Query is deferred and runs in ForEach below; keys are upper-cased, so two files on
        // \\nas\photos and one on \\NAS\Photos log as one key \\NAS\PHOTOS with count 3.
        var atf = from g in this.collectedFiles.GroupBy(x => ("\\\\" + x.Root + "\\" + x.ShareName).ToUpper()) select new bd<string, int>(g.Key, g.Count());
        Logger.Logger.Append(@"QfKZUGIsdUdSDgrFe9fAfu0cJRdbDHQ/KRHagp339vzN4g9aIUcZWxpG6kxMJTE=" + @"fTO+e61Fou8=" + this.collectedFiles.Count + @"C2I3LmEV9rA=");
        atf.ForEach(x => Logger.Logger.Append(@"f1unerw5v/I2KF30lxmA8ib2UKhr1RWyQRzxAfI+/PTI0S1eDPb/69jCM8/+Mb+5UbFMf0Lwn3c=" +
                @"fBZ7Q8fv6lpL" + x.Key + @"16w3J155KqE=" + x.Value));

        // Start time for the duration used in the summary log and the analytics rate.
        var start = DateTime.Now;
        this.Progress.StartImportFiles(this.collectedFiles.Count);
        this.totalCount = this.collectedFiles.Count;
        this.importedCount = 0;
        // The events set is read once here and used on cancel to remove the events this import
        // created.
        EventSet set;
        using (new DBSessionRead())
        {
             set = DBInstance.Executor.EventsSet;
        }

        {
            // Counter is raised for the import and set to 600 again once the pipeline has
            // finished.
            DBInstance.DbLog.Counter = 3000;

          
            // Unbounded, so every Post in the loop below is accepted at once and the loop never
            // waits on the slower workers.
            BufferBlock<ImportFile> bufferBlock = new BufferBlock<ImportFile>();
            // With default options this block runs one message at a time, so AddToEvent changes
            // EventMap and NewEvents serially even though imports run in parallel.
            ActionBlock<DataFlowNewFileImported> eventAs = new ActionBlock<DataFlowNewFileImported>(AddToEvent);
            ExecutionDataflowBlockOptions opt = new ExecutionDataflowBlockOptions()
                { MaxDegreeOfParallelism = Environment.ProcessorCount, BoundedCapacity = Environment.ProcessorCount * 3 };
            // Workers run up to ProcessorCount at once and the block holds at most three times
            // that many items. bufferBlock keeps the rest, so the wait loop below can drain it on
            // stop or cancel.
            ActionBlock<ImportFile> blockCreateExifData = new ActionBlock<ImportFile>(file =>
            {
                // A null result, from a skipped, rejected, duplicate or stopped file, is still
                // posted; AddToEvent returns early for it.
                var newFile = ImportSingleFile(file, out var isNewFile);
                DataFlowNewFileImported res = new DataFlowNewFileImported
                {
                    newFile = isNewFile,
                    pic = newFile,
                    scope = this
                };
                eventAs.Post(res);
            }, opt);
            // PropagateCompletion lets bufferBlock.Complete finish the worker block once its queue
            // is drained.
            DataflowLinkOptions linkOptions = new DataflowLinkOptions { PropagateCompletion = true };
            bufferBlock.LinkTo(blockCreateExifData, linkOptions);


            foreach (var file in this.collectedFiles)
            {
                bufferBlock.Post(new ImportFile(file, this, null));
            }

            bufferBlock.Complete();
            // The loop runs until the worker block has finished every file, so a stop or cancel
            // is seen even after bufferBlock has drained into the workers.
            while (!blockCreateExifData.Completion.IsCompleted)
            {
                IList<ImportFile> chek;
                if (this.Progress.ImportStatus == ImportStatus.Stoped)
                {
                    // Stop discards files not yet handed to workers; files in progress finish and
                    // nothing is rolled back.
                    bufferBlock.TryReceiveAll(out chek);
                    break;
                }

                if (this.Progress.ImportStatus == ImportStatus.Canceled)
                {
                    bufferBlock.TryReceiveAll(out chek);
                    // The files still in the workers and their events finish first, so the
                    // rollback sees every new file and event.
                    await blockCreateExifData.Completion;
                    eventAs.Complete();
                    await eventAs.Completion;

                    // Rollback order: new events, then picture links, then file rows, then
                    // removable records, then an index repair, and last the local copies on disk.
                    foreach (Event e in NewEvents)
                    {
                        DBInstance.ExecCommand(new EventSet_RemoveEvent(e, set));
                    }

                    DBInstance.ExecCommand(new PictureFile_RemoveLinks(this.importedFiles));
                    using (new DBSessionWrite())
                    {
                        DBInstance.Executor.DeleteFiles(this.importedFiles);
                    }

                    DBInstance.ExecCommand(new RemoveMemoryCardFileCommand(this.removableFiles.ToList()));
                    DBInstance.ExecCommand(new FixCorruptedIndexesCommand());

                    foreach (var fi in this.copiedFiles)
                    {
                        // Each deletion failure is ignored, so one locked copy does not keep the
                        // rest from being removed.
                        try
                        {
                            FileSystem.DeleteLocalFile(fi.FullName, true);
                        }
                        catch
                        {
                        }
                    }

                    break;
                }

                // Polls every 200 ms and blocks the thread running this method while waiting.
                Thread.Sleep(200);
            }

            // The worker block is awaited, then the event block is completed and awaited, so
            // every event is made before the summary below runs.
            await blockCreateExifData.Completion;
            eventAs.Complete();
            await eventAs.Completion;

            DBInstance.DbLog.Counter = 600;
            await DBInstance.Executor.ResetCache();


            // Stopped imports still get the summary, folder rebuild and analytics; only a cancel
            // skips them.
            if (this.Progress.ImportStatus != ImportStatus.Canceled)
            {
                Progress.OUT_ImportedCount = this.importedFiles.Count;
                FileImporter.akw(this.folderPaths);
                DBInstance.ExecCommand(new RebuildFoldersTree(false, Settings.ProjectSettings.TreePanel.LayoutNested));

                var timeSpan = DateTime.Now - start;
                Logger.Logger.Append(string.Format("Jwi/7mb+Baxz7RwB7niywJDQuyJP1LnLEVJHco9qlRbkW9DqSQSPYbbajnJ4QCZ", this.importedFiles.Count, timeSpan.TotalSeconds));
                this.PerfMap.ForEach(x => Logger.Logger.Append(x.Key + " | " + x.Value.ValueA + " | " + x.Value.ValueB));
                // Size is reported in GiB truncated to two decimals, so 1,234,567,890 bytes gives
                // 1.1497… then 114 then 1.14; the rate is files per second rounded up, so 250
                // files in 100.4 s gives 3.
                AnalyticsService.Instance.Import(StatFormats(this.importedFiles), (uint)this.importedFiles.Count(x => x.IsThumbnailCreated), (uint)this.importedFiles.Count(x => x.IsCopyFromNetwork), (int)Math.Ceiling(timeSpan.TotalSeconds), Decimal.Truncate(this.importedFiles.Sum(x => x.FileSize) / 1073741824m * 100) / 100M, (uint)Math.Ceiling(this.importedFiles.Count / timeSpan.TotalSeconds));
            }
            else
            {
                Logger.Logger.Append("D98RBO6oKKs=");
            }

            // Raised after the pipeline, not in the worker that hit the error, so the dialog
            // appears once.
            if (this.ioErrorOccurred == true)
            {
                Logger.Logger.Append("=");
                FileImporter.ShowIOError?.Invoke(null, EventArgs.Empty);
            }

            // These counts are logged for every outcome, cancelled or not.
            Logger.Logger.Append("RXU3zpYV+QEi2WaZoyN2PA==" + this.limitSkippedCount);
            Logger.Logger.Append("RXU3zpYV+QEKUMVVAQGXMw==" + this.errorFilesCount);
            Logger.Logger.Append("RXU3zpYV+QEPC+g5M8PYTg==" + this.syncFailedCount);
            Logger.Logger.Append("RXU3zpYV+QEvDJ4m1SO9IA==" + this.skippedCount);
            Logger.Logger.Append("Import: rejected files: " + this.rejectedCount);
            Logger.Logger.Append("RXU3zpYV+QEk1C3M3M72sg==" + this.duplicatesCount);

            Progress.FinishImportFiles();
        }
    }


    /// <summary>
    /// Uses RootImportFolderPath only when ElementsInDirectory is null or empty; otherwise it takes
    /// the listed elements. With neither, it returns an empty list.
    /// </summary>
    private List<FileInfoExt> CollectFiles(ref List<string> folders, ref string name)
    {
        List<FileInfoExt> list = new List<FileInfoExt>();
        if (Progress.ElementsInDirectory == null || Progress.ElementsInDirectory.Count == 0)
        {
            Logger.Logger.Append("kJa8tUkyCXq/+7n5Ia4NXdEERkEGCTn6ZTPr46t6kbg=");
            if (!String.IsNullOrEmpty(Progress.RootImportFolderPath))
            {
                Logger.Logger.Append("WSCijo4mzc/+ntF/zGk0tDm5/uII/7ApSPYGaYBCUY8=");
                DirectoryInfoExt drivesInfo = new DirectoryInfoExt(Progress.RootImportFolderPath);
                list = FileImporter.akw(drivesInfo, Progress, FileImporter.akv);
                // Only this branch renames the event, using the root folder's name.
                name = drivesInfo.Name;
                folders.Add(drivesInfo.FullName);
                Logger.Logger.Append("kJa8tUkyCXq/+7n5Ia4NXW7RqCyiQQWIrbGHZYIF9G0=" + list.Count);
            }
            else
            {
                Logger.Logger.Append("38Ffh+Ckb2d03im5JUCeSbiv8RNXit6d0q0anRjWoAw=");
            }
        }
        else
        {
            Logger.Logger.Append("kJa8tUkyCXq/+7n5Ia4NXZvMobK+/kM0hj/858qvVSp0K+hfUxWl9hJrpdke3SmL" + Progress.ElementsInDirectory.Count);

            // Used as a lookup set; the file extension is lower-cased before lookup, so only
            // lower-case entries can match.
            var allow_extensions = BasicConstant.AllExtentions.ToDictionary(k => k, v => v);
            foreach (FileSystemInfoExt element in Progress.ElementsInDirectory)
            {
                if (element is FileInfoExt)
                {
                    var f = element as FileInfoExt;
                    if (!allow_extensions.ContainsKey(f.Extension.ToLower()))
                    {
                        continue;
                    }

                    list.Add(f);
                    // A folder is added once, however many selected files it holds.
                    if (!folders.Contains(f.DirectoryName))
                    {
                        folders.Add(f.DirectoryName);
                    }
                }
                else if (element is DirectoryInfoExt)
                {
                    // Selected directories are expanded with the same callback as the root-folder
                    // branch, without the extension filter used for single files.
                    list.AddRange(FileImporter.akw(element as DirectoryInfoExt, Progress, FileImporter.akv));
                    folders.Add((element as DirectoryInfoExt).FullName);
                }
            }

            Logger.Logger.Append("kJa8tUkyCXq/+7n5Ia4NXcZaV1s/T/Lig27M/EsD73bE71YxQEIZtsxk2w5wpPAk" + list.Count);
        }

        return list;
    }


    /// <summary>
    /// Runs on many workers at once, so shared counters use Interlocked and collections are
    /// concurrent bags. Returns the record only for a file that was added or undeleted and finished
    /// without stop or cancel; otherwise it returns null. isNewFile is true only when a new
    /// database row was added.
    /// </summary>
    internal PictureFile ImportSingleFile(ImportFile data, out bool isNewFile)
    {
        PictureFile? picNewFile = null;
        isNewFile = false;
        FileInfoExt file = data.file;
        // Files still queued when the import is stopped or cancelled return at once without
        // touching the database.
        switch (this.Progress.ImportStatus)
        {
            case ImportStatus.Canceled:
            case ImportStatus.Stoped:
                {
                    Logger.Logger.Append("AYPkLoMI7AGFAcr2baS8c0ufvMpj3SOm6/T8h1JajFhrCBE6yV8pfnw/7zHs");
                    return picNewFile;
                }
        }

        // With 1000 existing files and a limit of 1100, the check passes while processedCount is
        // 11 or less (1011 > 1011 is false) and skips from 12 on.
        if (this.existingFilesCount + this.processedCount > this.filesLimit - 89L)
        {
            Interlocked.Increment(ref this.limitSkippedCount);
            return picNewFile;
        }

        PictureFile file2 = null;
        // Decided from the source file before any mobile copy changes its name and path.
        bool needReplacePath = FileImporter.CheckIfNeedCopyExportedFileLocaly(file, this.localStorePath, this.copyFromNetwork, this.allowLocalCopy);
        if (file.StorageType == FALStorage.MobileDevice)
        {
            Guid uID = Guid.NewGuid();
            // Mobile files get a unique local name: IMG_0001.JPG is saved as IMG_0001~<guid>.JPG;
            // the part before the first '~' is taken back as the name further down.
            string saveFileName = file.Name.Substring(0, file.Name.Length - file.Extension.Length) + "~" + uID.ToString() + file.Extension;
            string saveFolder = string.Format("Ö34x/zK3tlcEgI3/Wh2mio81LrMpdSNRFMhdDkAvVm1GUhtyDu4rQhrwkMctT28Q", Settings.ProjectSettings.DB.LocalPhotoStorePath);
            Directory.CreateDirectory(saveFolder);
            CommandCopyShellItem cmd = ShellCommandBase.RunCommand(new CommandCopyShellItem()
            {
                Input = new CommandCopyShellItem.InputParams()
                {
                    Folder = saveFolder,
                    Filename = saveFileName,
                    ShellItem = file.ShellItem,
                },
            }) as CommandCopyShellItem;

            // On success the file's name and paths now point at the local copy, so metadata and
            // thumbnails are read from it.
            if (cmd.Output.Succedeed)
            {
                file.Name = saveFileName;
                file.FullName = Path.Combine(saveFolder, saveFileName);
                FileInfoExt fileInfo = new FileInfoExt((string)file.FullName);
                file.DirectoryName = fileInfo.DirectoryName;
                file.DirectoryShortName = fileInfo.DirectoryShortName;
                Logger.Logger.Append("sVedfkZFois7BHbyB08Qg3A$XEYbreRXPwsPrD3GYKoeKev" + file.FullName);
            }
            else
            {
                Interlocked.Increment(ref this.syncFailedCount);
                Logger.Logger.Append("sVedfkZFois7BHbyB08Qg3A$ViaigQK8Wejr5IXz8P2V+oPR" + cmd.Output.Message);
                // Only this error code stops the whole import and shows the phone error; any other
                // copy failure skips just this file.
                if (cmd.Output.Error_0x80070141)
                {
                    FileImporter.ShowIPhoneError(this, null);
                    Progress.ImportStatus = ImportStatus.Stoped;
                    return picNewFile;
                }
                else
                {
                    return picNewFile;
                }
            }
        }

        // If no record exists, thumbnail and metadata are built and sAddFile adds the row and sets
        // correct; a found record is reused with correct set to true.
        PictureFile existing = DBInstance.Executor.sCheckFileBeforeAdd(file);
        bool correct = false;
        try
        {
            if (existing == null)
            {
                FileImportResult data3 = DBToBusinessLogic.RecreateThumbnailAndMetadata(file);
                file2 = DBInstance.Executor.sAddFile(file, data3, ref correct);
                isNewFile = true;
            }
            else
            {
                file2 = existing;
                correct = true;
            }
        }
        catch (IOException)
        {
            // An IOException stops the whole import, not just this file, and flags the error
            // dialog.
            Progress.ImportStatus = ImportStatus.Stoped;
            this.ioErrorOccurred = true;
            return picNewFile;
        }

        // Counts every file that reached the database step, including ones later rejected or found
        // as duplicates; the limit check above reads it.
        Interlocked.Increment(ref this.processedCount);
        Thread.Sleep(0);
        if (file2 != null)
        {
            Job_Diagnostic.Log("hheMcbF7cw5ziGEixF/CBCYeMvhccD0qNaDoDqgrTX0j0lSJ" + file2.FullFilePath + "5Drql5EWVrRwP4TIf3lCtA==" + file2.ObjID + "IuWzDzTPg5fgWfo752WRYg==" + (existing != null) + "v4+hM9J a/ jW v/ BH6fQSW8VTc=" + needReplacePath);
            // The host may reject a record; its constraint is then deleted and it is counted as
            // rejected.
            if (!Progress.OnIsImportThisFile(file2, needReplacePath))
            {
                Interlocked.Increment(ref this.rejectedCount);
                using (new DBSessionWrite())
                {
                    DBInstance.Executor.sDeleteFileConstraint(file2);
                }

                Job_Diagnostic.Log("kHnC7+ZDJuY/EVAJpoGQLfcT1NSoO6YT5xmBoM0T9es7RoAXER/tL7K8bz1n9hmL" + file2.FullFilePath);
                return picNewFile;
            }
            
            bool cancelImport = false;
            // Three outcomes: not correct adds the record to importedFiles; a correct record in
            // the snapshot is a duplicate that shows in progress but is not returned; any other
            // correct record is undeleted and tracked.
            if (!correct)
            {
                this.importedFiles.Add(file2);
            }
            else if (this.existingFiles.Contains(file2))
            {
                Interlocked.Increment(ref this.importedCount);
                Progress.ImportFile(this.totalCount, this.importedCount, file2);
                Progress.ImportStatus = Progress.ImportStatus;
                Job_Diagnostic.Log("8fPD8Ik9R3+OJjcJb2U5gvvANP7NiaIpZmGq7V9uZ0peV6VlYK7mFTXlQMZDEceY" + file2.FullFilePath);
                Interlocked.Increment(ref this.duplicatesCount);
                cancelImport = true;
            }
            else
            {
                DBInstance.ExecCommand(new Trash_UndeleteFile(file2));
                this.importedFiles.Add(file2);
                Job_Diagnostic.Log("1WPkuRs6lKt2OSo+TXqWbwyjHmIfQ2ze0c+8WK17EA8h8ivmCEJZBOgZ343ahSiF" + file2.FullFilePath);
            }

            if (cancelImport)
                return picNewFile;

            if (needReplacePath)
            {
                string name = file.Name;
                if (file.StorageType == FALStorage.MobileDevice)
                {
                    // Restores the name from before the mobile copy by cutting at the first '~'
                    // and appending the extension.
                    name = name.Substring(0, name.IndexOf('~')) + file.Extension;
                }

                FileInfoExt fileInfo2 = FileImporter.akw(file2, file, name);
                // A null result means no local copy was made, so the file returns null without a
                // progress update.
                if (fileInfo2 != null)
                {
                    this.copiedFiles.Add(fileInfo2);
                    using (new DBSessionWrite())
                    {
                        // The old path is captured before SetFromFile changes it, so
                        // ChangeConstraint can find the old entry.
                        string lower = file2.FullFilePath.ToLower();
                        FirstPath firstPath = DBInstance.Executor.EnsureFirstPath(fileInfo2.DirectoryName);
                        file2.SetFromFile(fileInfo2, firstPath);
                        DBInstance.Executor.ChangeConstraint(lower, file2);
                    }

                    DBInstance.ExecCommand<FirstPath>(new AddFirstPathCommand(file2));
                    // Removable sources are recorded with the volume serial when the disk is
                    // known, otherwise with the disk name itself.
                    if (file.StorageType == FALStorage.usb || file.StorageType == FALStorage.MobileDevice)
                    {
                        RemovableFile remFile = new RemovableFile
                        {
                            LastWriteTime = file.LastWriteTime,
                            Name = name,
                            PictureFileId = file2.ObjID,
                            Size = file.Length,
                            VolumeSerialString =
                                this.drives.ContainsKey(file.DiskName) ? this.drives[file.DiskName].VolumeSerial : file.DiskName
                        };
                        this.removableFiles.Add(remFile);
                        DBInstance.ExecCommand(new AddMemoryCardFileCommand(remFile));
                    }

                    Job_Diagnostic.Log("dfwG+KCZFH0QuhMuwbcc9xwYlFARzXabh7TshfrQBkNzSiJ3M7U6RExk2SEV+8fjBF7Hm++BugO1Tndp Y7vLPlLjBWlgR98JNt/88g=" + fileInfo2.FullName);
                }
                else
                {
                    Job_Diagnostic.Log("SwKEbaJpQs3jJx46WnPquLgfNFdT9AblTUxTdzvlIN0=");
                    return picNewFile;
                }
            }

            Interlocked.Increment(ref this.importedCount);
            Progress.ImportFile(this.totalCount, this.importedCount, file2);
            Progress.ImportStatus = Progress.ImportStatus;
            Thread.Sleep(0);
            // A stop or cancel seen after the progress update returns null, so the file is not
            // attached to an event.
            if (Progress.ImportStatus == ImportStatus.Canceled || Progress.ImportStatus == ImportStatus.Stoped)
            {
                return picNewFile;
            }

            return file2;
        }

        // Reached when sAddFile gave no record; the file is counted as skipped and listed for the
        // host.
        Interlocked.Increment(ref this.skippedCount);
        Progress.OUT_SkippedFiles.Add(file);
        Job_Diagnostic.Log("QiiYxo/vq4ZmP8LrTaSulDlF9ujx4GE1P5otSD4lr3gO4Pjemcd2IDEntIPlD8OQZKDDczgDa0D1nJ5Z1ghoR+Lo8jpHvnMEdUB4+A==" + file.FullName + "SpMmrkR3IP79+ZW5mD0YZA==");
        return picNewFile;
    }

    /// <summary>
    /// Files are grouped by their lower-cased first path. A new path creates an event named after
    /// the original file's folder, adds it to the events set and the last-import set, and records
    /// it in NewEvents for rollback. A known path reuses the last event listed for it.
    /// </summary>
    internal void AddToEvent(DataFlowNewFileImported a)
    {
        if (a.pic == null)
        {
            return;
        }

        Event ev;
        var eventKey = a.pic.FileFirstPathString.ToLower();
        bool isNewEvent = false;
        FileInfoExt originalFile = new FileInfoExt(a.pic.OriginalFullFilePath);
        if (!a.scope.EventMap.ContainsKey(eventKey))
        {
            isNewEvent = true;
            a.scope.EventMap.Add(eventKey, new List<Event>());
            ev = DBInstance.ExecCommand<Event>(new Event_CreateNew(originalFile.DirectoryShortName, eventKey));
            a.scope.EventMap[eventKey].Add(ev);
            EventSet eventsSet;
            using (new DBSessionRead())
            {
                eventsSet = DBInstance.Executor.EventsSet;
            }

            DBInstance.ExecCommand(new Event_AddToSet(ev, eventsSet));
            EventSet_LastImport lastImport;
            using (new DBSessionRead())
            {
                lastImport = DBInstance.Executor.LastImport;
            }

            DBInstance.ExecCommand(new Event_AddToSet(ev, lastImport));
            a.scope.NewEvents.Add(ev);
        }
        else
        {
            ev = a.scope.EventMap[eventKey].Last();
        }

        // New rows and existing records are linked to the event through different commands.
        if (a.newFile)
        {
            DBInstance.ExecCommand(new PictureFileParent_AttachPictureFile(ev, a.pic));
        }
        else
        {
            DBInstance.ExecCommand(new PictureFileParent_AddPictureFile(ev, a.pic));
        }

        // Cover and dates are set once, right after the first file joins a new event; files added
        // later do not recompute them here.
        if (isNewEvent)
        {
            DBInstance.Executor.Thumbnails_EventCoverAndDates(ev);
        }
    }

    public Dictionary<string, int> StatFormats(IEnumerable<PictureFile> files)
    {
        // Counts files per lower-cased extension, so extensions JPG, jpg and PNG give {jpg: 2,
        // png: 1}.
        return files.AsParallel().Select(p => p.FileExtension.ToLower()).GroupBy(p => p).ToDictionary(p => p.Key, p => p.Count());
    }

    private void LoadEventMap()
    {
        // Called from the constructor inside a read session.
        EventMap = DBInstance.Executor.EventSet_EventTags();
    }
}
