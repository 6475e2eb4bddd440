using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using static uStorage.AppSettings;
using Cloud.Unum.USearch;
using uCoreServices;
using uCoreServices.Logger;
using static uCoreServices.Settings;
using uCoreServices.uException;
using uStorage.Command;

namespace uStorage
{
    public class DB
    {
        private Instance _uInstance;
        private InstanceExecutor _executor;
        private SearchIndexHost _search;
        private readonly CommandRunner _commands;
        private readonly object _directoryCheckLock = new object();
        // Both are read from another thread, so there must be a fence near every access.
        private volatile bool _writesStopped;
        private int _protectedMode;
        private bool _isPlaceholder;
        // Whether StartDB started From Scratch because there was no usable DB.
        // Saving then must not replace library files that show up later.
        private volatile bool _madeFromScratch;
        internal readonly ReaderWriterLockSlim Lock =
            new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        private DB()
        {
            _commands = new CommandRunner(this, sSaveDB);
        }

        /// <summary>
        /// True once DB writes and saving are off because the library directory has become unavailable
        /// (e.g. a USB disk with the library was unplugged). Entered by <see cref="CheckDatabaseDirectory"/>
        /// in these cases; the test is re-run on volume change notifications and so the mode is left
        /// the moment the path is usable again.
        /// </summary>
        public bool IsProtectedMode => Volatile.Read(in _protectedMode) != 0;
        public static event EventHandler ProtectedModeEntered;
        public static event EventHandler ProtectedModeExited;

        /// <summary>
        /// Checks whether the library directory is available (it may live on an external disk
        /// that might be disconnected), logs the change of state to <see cref="IsProtectedMode"/> (plus an event)
        /// and returns the current <see cref="IsProtectedMode"/> value.
        /// Also called periodically and on Windows volume change notifications.
        /// </summary>
        public bool CheckDatabaseDirectory()
        {
            lock (_directoryCheckLock)
            {
                // While an operation owns the disk the files may legitimately be missing, so the
                // mode is not changed.
                if (_writesStopped)
                {
                    return !IsProtectedMode;
                }

                string path = AppSettings.AppSetting.Folder_Db;
                bool exists = Directory.Exists(path);
                // The setting may have switched paths during the slow Exists call; the result then
                // belongs to the old path and is dropped.
                if (_writesStopped || path != AppSettings.AppSetting.Folder_Db)
                {
                    return !IsProtectedMode;
                }

                int newMode = exists ? 0 : 1;
                if (Volatile.Read(in _protectedMode) != newMode)
                {
                    Volatile.Write(ref _protectedMode, newMode);
                    Logger.Append(exists
                        ? "DB exited protected mode: directory is available again: " + path
                        : "DB entered protected mode: directory is unavailable: " + path);
                    NotifyProtectionModeChanged(exists ? ProtectedModeExited : ProtectedModeEntered);
                }

                return !IsProtectedMode;
            }
        }

        private void NotifyProtectionModeChanged(EventHandler handlers)
        {
            if (handlers == null)
            {
                return;
            }

            // Each handler is called on its own so that one throwing handler does not stop the
            // rest.
            foreach (Delegate handler in handlers.GetInvocationList())
            {
                try
                {
                    ((EventHandler)handler).Invoke(this, EventArgs.Empty);
                }
                catch (Exception ex)
                {
                    Logger.Append("DB protected-mode handler failed:\n" + ex.ToString());
                }
            }
        }

        private void EnsureDiskWritesAllowed()
        {
            if (!CheckDatabaseDirectory())
            {
                throw new IOException(
                    "The database is in protected mode because its directory is unavailable. Disk writes are disabled.");
            }
        }

        #region open + save

        public static DB DBInstance
        {
            get
            {
                return uDB ?? throw new InvalidOperationException("DB is not open, call DB.Open() first");
            }
        }

        /// <summary>
        /// True once the library is opened and the actual work can start.
        /// False while the app is at the loading screen.
        /// </summary>
        public static bool IsLoaded
        {
            get
            {
                DB db = uDB;
                return db != null && !db._isPlaceholder;
            }
        }

        /// <summary>
        /// Creates a DB with no data loaded yet and makes it the current one.
        /// Does not read the library directory, so it can be called on the UI thread
        /// at startup before the loading screen is shown.
        /// Clients see an empty library until <see cref="Open"/> finishes.
        /// </summary>
        public static void OpenEmpty()
        {
            lock (Semafor_Open)
            {
                if (uDB != null)
                {
                    throw new InvalidOperationException("DB is already open");
                }

                DB db = new DB();
                // The placeholder has writes stopped, so it never saves its empty state over the
                // library.
                db.MakePlaceholder();
                uDB = db;
            }
        }

        /// <summary>
        /// Loads the library into a new instance and replaces the <see cref="OpenEmpty"/> one
        /// at the last moment, so anyone holding the old reference never sees the library disappear.
        /// </summary>
        public static void Open()
        {
            lock (Semafor_Open)
            {
                if (IsLoaded)
                {
                    throw new InvalidOperationException("DB is already open");
                }

                DB db = new DB();
                // Loading runs on the new instance while uDB still points at the placeholder.
                db.StartDB();
                Publish(db);
            }
        }

        /// <summary>
        /// Deletes the library, so the next start will open an empty one.
        /// </summary>
        public static void ClearLibrary() => RestoreLibrary(DbStorage.DeleteLibrary);

        /// <summary>
        /// Puts other library files (a library backup's) in place of the current ones and opens
        /// the library from them; <see cref="ClearLibrary"/> puts an empty folder in their place.
        /// </summary>
        public static void RestoreLibrary(Action putFiles)
        {
            if (!IsLoaded)
            {
                throw new InvalidOperationException("The library is still loading");
            }

            lock (Semafor_Open)
            {
                // the instance can be replaced by the loading step while we wait here
                DB db = uDB;
                lock (Semafor_SavingDB)
                {
                    db.EnsureDiskWritesAllowed();
                    // Stops saves on the old instance so none recreates files while the folder is
                    // being deleted.
                    db._writesStopped = true;
                    try
                    {
                        putFiles();
                    }
                    catch
                    {
                        // On failure the old instance goes back to normal work and its protected
                        // mode is recomputed.
                        db._writesStopped = false;
                        db.CheckDatabaseDirectory();
                        throw;
                    }
                }

                DB fresh = new DB();
                fresh.StartDB();
                Publish(fresh);
            }
        }

        /// <summary>
        /// Runs a disk-touching change so that no DB save can cross it,
        /// then saves the changed DB (v4826).
        /// </summary>
        public static T ChangeFiles<T>(Func<T> change)
        {
            if (!IsLoaded)
            {
                throw new InvalidOperationException("The library is still loading");
            }

            lock (Semafor_SavingDB)
            {
                DB db = DBInstance;
                db.EnsureDiskWritesAllowed();
                // A save requested by a command during change() returns early instead of running
                // between disk steps.
                db._writesStopped = true;
                T result;
                try
                {
                    result = change();
                }
                finally
                {
                    db._writesStopped = false;
                }

                // Only reached when change() succeeded; an exception skips the save.
                db.sSaveDB();
                return result;
            }
        }

        private void MakePlaceholder()
        {
            _isPlaceholder = true;
            _writesStopped = true;
            _uInstance = new Instance { PictureFiles = new PictureFilesContainer() };
            _search = new SearchIndexHost(SearchIndexHost.CreateEmpty());
            _executor = new InstanceExecutor(this, _uInstance, _commands, _search);
        }

        private static void Publish(DB db)
        {
            // a session on the current library must not end on a DB that was just thrown away
            using (new DBSessionWrite(uDB ?? db))
            {
                uDB = db;
            }

            try
            {
                // The monitor is made once per process and its callback always reads the current
                // uDB.
                if (_volumeMonitor == null)
                {
                    _volumeMonitor = new VolumeNotificationMonitor(() =>
                    {
                        DB current = uDB;
                        // True while nothing or only the placeholder is open, so no protected mode
                        // is reported then.
                        return current == null || current._isPlaceholder || current.CheckDatabaseDirectory();
                    });
                }
                else
                {
                    _volumeMonitor.RequestCheck();
                }
            }
            catch (Exception ex)
            {
                Logger.Append("Unable to subscribe to Windows volume notifications:\n" + ex.ToString());
            }
        }

        public DbLog DbLog => _commands.Log;

        public Instance uInstance { get => _uInstance; set => _uInstance = value; }

        /// <summary>
        /// The single entry point for all data operations.
        /// </summary>
        public InstanceExecutor Executor => _executor;

        /// <summary>
        /// USearch index of the whole library.
        /// </summary>
        public USearchIndex SearchIndex => _search.Index;

        /// <summary>
        /// Resets the search index.
        /// </summary>
        public void ResetSearchIndex()
        {
            _search.Reset();
        }

        /// <summary> Read-only access to all indexes of the library.
        /// Several threads within the scope. </summary>
        public static SearchIndexHost.Scope SearchIndexRead() => SearchIndexHost.Read();
        /// <summary> Modification of all indexes of the library. Exclusive. </summary>
        public static SearchIndexHost.Scope SearchIndexWrite() => SearchIndexHost.Write();

        /// <summary>
        /// Checks whether a library database (db.db / db.dbBackUp) is present at the given library path.
        /// </summary>
        public static bool TestIsDBPresentAtPath(string path)
        {
            // The main file only needs to exist at the root; inside UserData3 it must be
            // non-empty.
            return Directory.Exists(path) && (File.Exists(Path.Combine(path, "db.db")) || DbStorage.HasData(Path.Combine(path, "UserData3", "db.db")) || DbStorage.HasData(Path.Combine(path, "UserData3", "db.dbBackUp")));
        }

        public void SetDBPathSettings(string path)
        {
            AppSettings.AppSetting.RootPathToSwitch = path;
            AppSettings.AppSetting.Save();
        }

        /// <summary>
        /// Slot. Runs the command under the database write lock on the calling thread.
        /// </summary>
        public void ExecCommand(BaseCommand cmd)
        {
            if (SkipWhileLoading(cmd))
            {
                return;
            }

            _commands.Run(cmd, _uInstance, _executor);
        }

        /// <summary> Slot for read-only commands: such a command shares the database lock
        /// with the other readers and does not wait in the writer queue (v5141). </summary>
        public void ExecCommandShared(BaseCommand cmd)
        {
            if (SkipWhileLoading(cmd))
            {
                return;
            }

            _commands.RunShared(cmd, _uInstance, _executor);
        }

        /// <summary> Test-client slot: failures are reported AND thrown to the caller,
        /// so tests still fail loudly while the production slots stay safe (v5612). </summary>
        public T ExecCommand<T>(CommandWithReturnValue<T> cmd)
        {
            // Unlike the other slots this throws, so a test never reads a default ReturnValue.
            if (_isPlaceholder)
            {
                throw new InvalidOperationException("The library is still loading, the command cannot run yet");
            }

            _commands.Run(cmd, _uInstance, _executor, rethrow: true);
            return cmd.ReturnValue;
        }

        private bool SkipWhileLoading(BaseCommand cmd)
        {
            if (!_isPlaceholder)
            {
                return false;
            }

            // the caller keeps working: the command is simply waiting for the library
            Logger.Append(cmd.GetType().Name + " is skipped: the library is still loading");
            return true;
        }
        #endregion

        #region internal

        public void sSaveDB()
        {
            SaveDB(true);
        }

        /// <param name="rotateBackup">
        /// false when <see cref="DbStorage.MainFile"/> has already been replaced on the disk
        /// from another source (backup restore) and only a fresh copy of it is wanted on disk.
        /// Otherwise the new save rotates (old main -> backup).
        /// </param>
        private void SaveDB(bool rotateBackup)
        {
            Stopwatch localTimer = Stopwatch.StartNew();
            TimeSpan gcPause = GC.GetTotalPauseDuration();
            lock (Semafor_SavingDB)
            {
                // Checked before EnsureDiskWritesAllowed, since the directory may be missing
                // during ClearLibrary.
                if (_writesStopped)
                {
                    // an operation underway does the disk work itself (ChangeFiles) and saves afterwards
                    return;
                }
                EnsureDiskWritesAllowed();
                long lockWait = localTimer.ElapsedMilliseconds;
                long revision = 0;
                long snapshotSize = 0;
                long snapshotMs = 0;
                long commitMs = 0;

                Stopwatch phase = Stopwatch.StartNew();

                // check whether the library is not somewhere else now and not saving the old one instead of it (v5612)
                try
                {
                    // ReSharper disable once SimplifyConditionalTernaryExpression
                    if (_madeFromScratch
                        ? DbStorage.HasData(DbStorage.MainFile) || DbStorage.HasData(DbStorage.BackupFile)
                        : false)
                    {
                        throw new IOException("The library files at " + AppSettings.AppSetting.Folder_Db +
                            " were not there when the library was opened, but they are now." +
                            " Saving would replace them, so nothing is saved.");
                    }

                    // Сначала пишем временный файл, и только потом заменяем им целый файл
                    // - иначе в случае сбоя уничтожится весь файл db.
                    snapshotSize = WriteSnapshot(out revision);

                    snapshotMs = phase.ElapsedMilliseconds;
                    phase.Restart();

                    // Checked again because the drive may have gone while the snapshot was
                    // written.
                    EnsureDiskWritesAllowed();
                    DbStorage.CommitSnapshot(rotateBackup);
                    _madeFromScratch = false;

                    commitMs = phase.ElapsedMilliseconds;
                }
                catch (Exception ex)
                {
                    // Starts the retry pause in DbLog so the next commands do not retry at once.
                    _commands.Log.Failed();
                    CheckDatabaseDirectory();
                    Logger.Append("Failed to save DB:\n" + ex.ToString());
                    // A command that triggered this save is reported as failed as a whole,
                    // so the caller must see the exception.
                    throw;
                }

                // Recorded before the index save, so an index failure does not make the catalogue
                // save again.
                _commands.Log.Saved(revision);

                phase.Restart();
                // USearch has its own file sibling to DB.
                try
                {
                    EnsureDiskWritesAllowed();
                    _search.Save(() => EnsureDiskWritesAllowed());
                }
                catch (Exception ex)
                {
                    CheckDatabaseDirectory();
                    Logger.Append("Failed to save USearch index:\n" + ex.ToString());
                    // Other index failures are only logged; in protected mode the caller must see
                    // the failure.
                    if (IsProtectedMode)
                    {
                        throw;
                    }
                }

                long indexMs = phase.ElapsedMilliseconds;
                double gcPauseMs = (GC.GetTotalPauseDuration() - gcPause).TotalMilliseconds;
                Logger.Append($"DB saved: waited {lockWait} ms, snapshot under the lock {snapshotMs} ms"
                    + $" ({snapshotSize} bytes), commit {commitMs} ms, index {indexMs} ms, GC pause {gcPauseMs:0} ms");
            }
        }

        /// <summary>
        /// Serializes the current state to a temporary file under the database write lock
        /// and returns the revision it corresponds to.
        /// </summary>
        private long WriteSnapshot(out long revision)
        {
            using (new DBSessionWrite(this))
            {
                // Read under the write lock, so no command can change the data between this value
                // and the snapshot.
                revision = _commands.Log.Revision;

                EnsureDiskWritesAllowed();
                using (FileStream fileStream = DbStorage.CreateTemp())
                {
                    DbSerializer.Write(fileStream, uInstance);
                    return fileStream.Length;
                }
            }
        }

        private void StartDB()
        {
            // a file counts only if it exists and is not empty (v4857)
            if (!DbStorage.HasData(DbStorage.MainFile) && !DbStorage.HasData(DbStorage.BackupFile))
            {
                _madeFromScratch = true;
                // Throws if the folder cannot be created, which stops the start instead of running
                // without storage.
                DbStorage.CreateFolderOrFallback(AppSettings.AppSetting.Folder_Db);
                Logger.Append(string.Format("DB is not found at path {0}", DbStorage.MainFile));
                // I have to new me DB object
            }
            else
            {
                using (new DBSessionWrite(this))
                {
                    sReadDB();
                }
            }

            // Only true on the from-scratch path; sReadDB either sets an instance or throws.
            if (_uInstance == null)
            {
                _uInstance = new Instance();
                _search = new SearchIndexHost(SearchIndexHost.CreateEmpty());
                _executor = new InstanceExecutor(this, _uInstance, _commands, _search);
                _uInstance.Init(_executor);
            }
        }

        private void sReadDB()
        {
            bool isOpenStateRestoredFromBackUp = false;
            bool isPrimaryOpened = false;
            Logger.Append("Start open DB at: " + DbStorage.MainFile);
            try
            {
                // FromScratch should prevent this - but say it in the log if it ever happens, not a bare EOF stack trace (v4857)
                if (!DbStorage.HasData(DbStorage.MainFile))
                {
                    throw new InvalidDataException("DB file is empty");
                }

                Instance readInstance;
                using (FileStream fileStream = new FileStream(DbStorage.MainFile, FileMode.Open, FileAccess.Read))
                {
                    readInstance = DbSerializer.Read(fileStream);
                }
                Logger.Append("DB is opened with success");

                uInstance = readInstance;
                isPrimaryOpened = true;
            }
            catch (Exception ex)
            {
                Logger.Append(string.Format("Open DB failed: {0}", ex.ToString()));
                // for now, it is Ok - when we do not have main DB (db.db), then we will have backup (dbBackup.db)
            }

            // USearch index file beside the library
            _search = new SearchIndexHost(new USearchIndex(DbStorage.IndexFile, false));

            // The backup is tried only when the main file failed; its failure aborts the start.
            if (!isPrimaryOpened && DbStorage.HasData(DbStorage.BackupFile))
            {
                // try to opened backup file
                try
                {
                    using (FileStream fileStream = new FileStream(DbStorage.BackupFile, FileMode.Open, FileAccess.Read))
                    {
                        Logger.Append("Try to open backup");
                        uInstance = DbSerializer.Read(fileStream);
                        Logger.Append("Backup is opened");
                    }
                    isOpenStateRestoredFromBackUp = true;
                }
                catch (Exception ex)
                {
                    Logger.Append(string.Format("Open backup DB failed: {0}", ex.ToString()));
                    // this is really bad, we should not end with these catch, otherwise we have to start outer app
                    throw;
                }
            }
            else if (!File.Exists(DbStorage.BackupFile))
            {
                Logger.Append(string.Format("Backup file {0} does not exist", DbStorage.BackupFile));
            }

            if (uInstance == null)
            {
                // Neither the main nor the backup file gave us a DB - failing here kills the
                // start-up process without explanation, so say what happened (v4857)
                throw new InvalidOperationException("DB file " + DbStorage.MainFile +
                    " is unreadable and there is no backup");
            }

            _executor = new InstanceExecutor(this, uInstance, _commands, _search);

            // Evolution runs before the caches and folder tree are built from the data.
            _executor.RunEvolution();
            _executor.ResetCache(null);
            if (Settings.ProjectSettings.TreePanel.LayoutNested)
            {
                Executor.Folders_BuildTree(true);
            }
            else
            {
                Executor.Folders_BuildList(true);
            }

            if (isOpenStateRestoredFromBackUp)
            {
                // Current (main) DB storage is corrupted, so we should re-write current instance to disk - otherwise old
                // main DB is used again. Backup rotation must not run over the restored file: on the next
                // start the good backup would be gone as well.
                SaveDB(false);
                Logger.Append("Main DB is saved after backup restore");
            }
        }
        private static readonly object Semafor_SavingDB = new object();
        private static readonly object Semafor_Open = new object();

        private static volatile DB uDB;
        private static VolumeNotificationMonitor _volumeMonitor;

        #endregion

    }
}
