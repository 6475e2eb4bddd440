/*
 * Finds photo files, imports them into the library and caches copies of them in a local store.
 * CollectFiles walks a folder tree depth first. It skips excluded folder names and keeps files
 * whose lower-cased extension is in BasicConstant.ExtensionsMap. ImportOneFile_SilentNoChecks adds
 * a file to the database, or refreshes its thumbnail and metadata when its write time changed.
 * CheckIfNeedCopyExportedFileLocaly decides from a file's storage and drive type whether it should
 * be cached. CopyFileToLocalStore then places it in a capture-date folder of LocalPhotoStorePath,
 * which FirstSetupLocalStore picks when the configured folder is missing, and
 * Evaluate_IsFileHasBeenCopied rebuilds the same path to detect an earlier copy.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System;
using Calretec.BusinessLogic;
using Calretec.UI.Jobs;
using uCoreServices.BusinessLogic;
using uCoreServices.FAL;
using uCoreServices.IO;
using uPhoto;
using uStorage.Command;
using uStorage.Data;
using static uStorage.DB;

namespace uCoreServices
{
    public class FileImporter
    {
        public static EventHandler ShowIOError;
        public static EventHandler ShowIPhoneError;

        #region Fields
        /// <summary>
        /// Folder names CollectFiles will not enter; it looks them up with dir.Name.ToLower(), so
        /// every entry is stored lower-cased.
        /// </summary>
        internal static readonly HashSet<string> ExcludedFolderNames = new HashSet<string>();
        #endregion Fields

        #region Constructors
        static FileImporter()
        {
            ExcludedFolderNames.Clear();
            ExcludedFolderNames.Add("$recycle.bin".ToLower());
            ExcludedFolderNames.Add("$recycler".ToLower());
            ExcludedFolderNames.Add("system volume information".ToLower());
            ExcludedFolderNames.Add("$RECYCLE_BIN".ToLower());
            // Lower-casing makes this equal to an entry added above, so the set keeps a single
            // copy of it.
            ExcludedFolderNames.Add("System Volume Information".ToLower());
            ExcludedFolderNames.Add(StringDecoder.abk(-1501294686).ToLower());
        }
        #endregion Constructors


        #region Public Methods
        /// <summary>
        /// Returns the first three characters when a colon appears after position 0, e.g. "D:\" for
        /// "D:\Photos\a.jpg"; a null path or one with no such colon, like a UNC path
        /// "\\server\share", gives an empty string.
        /// </summary>
        public static string DriveOfPath(string path)
        {
            if (path == null || path.IndexOf(':') <= 0)
            {
                return string.Empty;
            }
            return path.Substring(0, 3);
        }
        /// <summary>
        /// Returns true only when the configured store folder does not exist and a new default path
        /// was assigned; the method only changes the setting and creates no directory.
        /// </summary>
        public static bool FirstSetupLocalStore ()
        {
            if (!FileSystem.IsDirectoryExists (Settings.ProjectSettings.DB.LocalPhotoStorePath))
            {
                // diski po velikosti
                List<DriveInfo> usableDrives = new();
                // Only the first letter of the root is compared, so drive C is not chosen as the
                // default store unless no other drive is usable.
                var drives = DriveInfo.GetDrives().Where(d => d.RootDirectory.FullName.ToUpper()[0] != 'C');

                foreach (var d in drives.ToList())
                {
                    try
                    {
                        // Reading TotalFreeSpace throws for a drive that is not ready, so the
                        // empty catch drops such drives from the candidates.
                        _ = d.TotalFreeSpace; // test if it is available
                        usableDrives.Add(d);
                    }
                    catch
                    {
                    }
                }

                // The list is sorted so that Last picks the drive with the most free space. If no
                // drive other than C is usable, the ready drives including C are used instead.
                if (usableDrives.Count == 0)
                {
                    usableDrives.AddRange(DriveInfo.GetDrives().Where(d => d.IsReady));
                }
                usableDrives.Sort(new DriveFreeSpaceComparer());
                var bigestFreeSpaceDrive = usableDrives.Last ();
                Settings.ProjectSettings.DB.LocalPhotoStorePath = Path.Combine (bigestFreeSpaceDrive.RootDirectory.FullName, BasicConstant.Path_LocalStoreDefault);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the library record for the file at path. When sCheckFileBeforeAdd finds no
        /// match, the thumbnail and metadata are built and sAddFile inserts the file; the added
        /// flag is not read. For a known file they are rebuilt only when the disk LastWriteTime
        /// differs from the stored one, and a null result from RecreateThumbnailAndMetadata leaves
        /// the record as it is.
        /// </summary>
        public static PictureFile ImportOneFile_SilentNoChecks(string path)
        {
            FileInfoExt f = new FileInfoExt(path);
            PictureFile existing = DBInstance.Executor.sCheckFileBeforeAdd(f);
            if (existing == null)
            {
                bool added = false;
                FileImportResult fileDetails = DBToBusinessLogic.RecreateThumbnailAndMetadata(f);
                existing = DBInstance.Executor.sAddFile(f, fileDetails, out added);
            }
            else
            {
                if (f.LastWriteTime != existing.LastWriteTime)
                {
                    FileImportResult fileDetails = DBToBusinessLogic.RecreateThumbnailAndMetadata(f);
                    if (fileDetails != null)
                    {
                        DBInstance.ExecCommand(new PictureFile_RecreateThumbAndMetadata(existing, f, fileDetails));
                    }
                }
            }

            return existing;
        }

        /// <summary>
        /// True when an earlier import already copied this photo into the local store: the file of
        /// that name in the store's folder of its capture date (as CopyFileToLocalStore names it)
        /// is in the library with the same content hash. A name without extension takes the
        /// extension of the photo's own file.
        /// </summary>
        public static bool Evaluate_IsFileHasBeenCopied(PictureFile pic, string originalFileName)
        {
            string fileName = Path.HasExtension(originalFileName)
                ? originalFileName
                : originalFileName + Path.GetExtension(DBInstance.Executor.Pic_FullFilePath(pic));
            DateTime taken = pic.MetaDataArray.EXIF_TimeDigitized;
            // A null store path is treated as empty, which leaves a relative target path for the
            // existence check to decide.
            string target = Path.Combine(Settings.ProjectSettings.DB.LocalPhotoStorePath ?? string.Empty,
                string.Format("{0:0000}_{1:00}_{2:00}", taken.Year, taken.Month, taken.Day), fileName);
            if (!FileSystem.IsFileExists(target))
            {
                return false;
            }

            PictureFile stored;
            // The lookup runs inside a read session on DBInstance, which the using block disposes
            // as soon as the query returns.
            using (new uStorage.DBSessionRead(DBInstance))
            {
                stored = DBInstance.Executor.sCheckFileBeforeAdd(new FileInfoExt(target));
            }
            // The stored record must not be pic itself, so a photo whose own library file is the
            // store copy is not reported as already copied.
            return stored != null && stored != pic && stored.Hash == pic.Hash;
        }
        #endregion Public Methods

        #region Internal Methods
        /// <summary>
        /// Collects matching files from dir and then from each subfolder in turn, so a parent's
        /// files come before its subfolders' files. A null, missing, unnamed or excluded folder
        /// yields an empty list. A failed file or subfolder listing becomes an empty array, so one
        /// unreadable folder does not end the walk. ArgumentException and unexpected errors are
        /// logged, while access-denied and too-long paths are dropped silently. Cancellation
        /// propagates as OperationCanceledException.
        /// </summary>
        internal static List<FileInfoExt> CollectFiles(
            DirectoryInfoExt dir,
            CancellationToken cancellationToken,
            HashSet<string> excludedNames)
        {
            List<FileInfoExt> dirFiles = new List<FileInfoExt>();

            // The exclusion check uses the lower-cased name, so a folder named "$Recycle.Bin"
            // matches the entry "$recycle.bin".
            if (dir == null || !dir.Exists || dir.Name == null || excludedNames.Contains(dir.Name.ToLower()))
            {
                return dirFiles;
            }

            cancellationToken.ThrowIfCancellationRequested();

            // process files in directory
            FileInfoExt[] orig;
            try
            {
                orig = FAL.FAL.DirectoryGetFilesByMask(dir, "*", null);
            }
            catch (UnauthorizedAccessException)
            {
                orig = new FileInfoExt[0];
            }
            catch (PathTooLongException)
            {
                orig = new FileInfoExt[0];
            }
            catch (ArgumentException argex)
            {
                orig = new FileInfoExt[0];
                Logger.Logger.Append(argex.ToString());
            }
            catch (Exception ex)
            {
                Logger.Logger.Append(ex.ToString());
                orig = new FileInfoExt[0];
            }
            if (orig != null)
            {
                foreach (FileInfoExt fi in orig)
                {
                    // Files with no extension are skipped before the map lookup, and cancellation
                    // is checked again for each file so that large folders stop promptly.
                    if (fi != null && !string.IsNullOrEmpty(fi.Extension))
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                        if (BasicConstant.ExtensionsMap.Contains(fi.Extension.ToLower()))
                        {
                            dirFiles.Add(fi);
                        }
                    }
                }
            }

            // process all sub directories
            {
                DirectoryInfoExt[] subDirs = null;
                try
                {
                    subDirs = FAL.FAL.DirectoryGetSubdirectories(dir, null);
                }
                catch (UnauthorizedAccessException)
                {
                    subDirs = new DirectoryInfoExt[0];
                }
                catch (PathTooLongException)
                {
                    subDirs = new DirectoryInfoExt[0];
                }
                catch (ArgumentException argex)
                {
                    subDirs = new DirectoryInfoExt[0];
                    Logger.Logger.Append(argex.ToString());
                }
                catch (Exception ex)
                {
                    Logger.Logger.Append(ex.ToString());
                    subDirs = new DirectoryInfoExt[0];
                }
                if (subDirs != null)
                {
                    foreach (DirectoryInfoExt subDir in subDirs)
                    {
                        if (subDir != null)
                        {
                            //backup na iscloudu, ma adresar co je na nom zadrhnuty a ja nasla bych si stejnojmenny
                            if (!subDir.ReparsePoint
                                || !dir.ReparsePoint
                                || subDir.Name == null
                                || dir.Name == null
                                || !subDir.Name.Equals(dir.Name, StringComparison.OrdinalIgnoreCase))
                            {
                                dirFiles.AddRange(CollectFiles(subDir, cancellationToken, excludedNames));
                            }

                        }
                    }
                }
                return dirFiles;
            }
        }

        /// <summary>
        /// Adds a tracked-folder entry for each listed path that exists on a fixed or network drive
        /// and is not yet tracked. Two-character entries such as "C:" are skipped. The other paths
        /// are kept exactly as given and compared as exact strings with the existing TrackedFolders
        /// paths. New entries get the Track option and the current time.
        /// </summary>
        internal static void AddMissingTrackedFolders(List<string> directories)
        {
            string driveletter = default;
            List<string> drives = new List<string>();
            foreach (string dir in directories)
            {
                driveletter = dir;
                if (driveletter.Length == 2 && driveletter[1] == ':')
                {
                    continue;
                }
                DirectoryInfoExt directory = new DirectoryInfoExt(driveletter);
                if (directory.Exists)
                {
                    if (directory.DriveType == DriveType.Fixed || directory.DriveType == DriveType.Network)
                    {
                        drives.Add(driveletter);
                    }
                }
            }
            List<string> existingWatchedFolders = Settings.ProjectSettings.TrackingFolders.TrackedFolders.Select(a => a.Path).ToList();
            foreach (string driveLetter in drives)
            {
                if (!existingWatchedFolders.Contains(driveLetter))
                {
                    Settings.ProjectSettings.TrackingFolders.TrackedFolders.Add(new Settings_Tracking_Folder()
                    {
                        DateAdded = DateTime.Now,
                        Path = driveLetter,
                        TrackOption = TrackingFolder_Option.Track
                    });
                }
            }
        }

        /// <summary>
        /// Decides whether a file should be cached in the local store. Files of the iCloud Photos
        /// storage type always are. A file with a disk name qualifies on CD-ROM or RAM drives, or
        /// on removable or network drives when the matching option is on, and only if its disk
        /// differs from DriveOfPath of the store. For example, disk "E:\" with store "E:\Photos"
        /// gives false. A file with only a server name qualifies when network shares are allowed
        /// and the store path does not start with that server name.
        /// </summary>
        public static bool CheckIfNeedCopyExportedFileLocaly(FileInfoExt fi, string localPhotoStorePath, bool networkSharesOption, bool removableDriveOption)
        {
            // still save every file from iCloud !!!
            string diskName = fi.DiskName;
            string serverName = fi.ServerName;
            bool res = false;

            // cache all iCloud Photos
            if (fi.StorageType == FALStorage.iCloudPhotos)
            {
                return true;
            }

            if (!string.IsNullOrEmpty(diskName))
            {
                res = fi.DriveType == DriveType.CDRom
                    || fi.DriveType == DriveType.Ram
                    || (fi.DriveType == DriveType.Removable && removableDriveOption)
                    || (fi.DriveType == DriveType.Network && networkSharesOption);

                res &= diskName != DriveOfPath(localPhotoStorePath);
            }
            else if (!string.IsNullOrEmpty(serverName))
            {
                res = !localPhotoStorePath.StartsWith(serverName) && networkSharesOption;
            }
            return res;
        }
        #endregion Internal Methods
        #region Private Methods
        /// <summary>
        /// Copies copyFrom into the capture-date folder of existing, or moves it when the source is
        /// iCloud Photos, and returns the stored file, or null if the copy or move throws. When the
        /// target name is taken and the file already there matches, that file is returned and
        /// nothing is copied.
        /// </summary>
        internal static FileInfoExt CopyFileToLocalStore(PictureFile existing, FileInfoExt copyFrom, string originalFileName)
        {
            string fullNewFileName;
            string fileName = originalFileName;

            string directoryFullName;
            // The folder name is the capture year as four digits, then month and day as two digits
            // each, joined by underscores, the same scheme Evaluate_IsFileHasBeenCopied rebuilds.
            string localDateOriginalDirectory = string.Format("{0:0000}_{1:00}_{2:00}",
                existing.MetaDataArray.EXIF_TimeDigitized.Year,
                existing.MetaDataArray.EXIF_TimeDigitized.Month,
                existing.MetaDataArray.EXIF_TimeDigitized.Day);

            // The parts are joined with a literal backslash, so the store folder is a
            // Windows-style path built from LocalPhotoStorePath as stored.
            directoryFullName = string.Format(@"{0}\{1}",
                 Settings.ProjectSettings.DB.LocalPhotoStorePath,
                 localDateOriginalDirectory);

            fullNewFileName = Path.Combine(directoryFullName, fileName);

            int suffix = 0;
            while (FileSystem.IsFileExists(fullNewFileName))
            {
                FileInfoExt existFile = new FileInfoExt(fullNewFileName);

                // An iCloud source counts as stored when the existing file has the same extension
                // and length and the source name starts with the stored base name plus "__ic__".
                // The source is then deleted, with failures ignored, because this branch would
                // otherwise have moved it.
                if (copyFrom.StorageType == FALStorage.iCloudPhotos)
                {
                    if (copyFrom.Extension.Equals(existFile.Extension, StringComparison.OrdinalIgnoreCase) &&
                        copyFrom.Name.StartsWith(FileInfoExtExtensions.WithoutExtension(existFile) + "__ic__") &&
                        copyFrom.Length == existFile.Length)
                    {
                        try
                        {
                            File.Delete(copyFrom.FullName);
                        }
                        catch
                        {

                        }
                        return new FileInfoExt(fullNewFileName);
                    }
                }
                else
                {
                    // Other sources match on the same name ignoring case and the same length; file
                    // contents are not compared.
                    if (existFile.Name.Equals(copyFrom.Name, StringComparison.OrdinalIgnoreCase) &&
                        existFile.Length == copyFrom.Length)
                    {
                        return new FileInfoExt(fullNewFileName);
                    }
                }

                suffix++;
                // Each candidate is rebuilt from originalFileName with copyFrom's extension, so
                // suffixes never pile up: "a.jpg" becomes "a__1.jpg", then "a__2.jpg", until a
                // name is free.
                string name = originalFileName.Substring(0, originalFileName.LastIndexOf('.'));
                fileName = string.Format("{0}__{1}{2}", name, suffix, copyFrom.Extension);
                fullNewFileName = Path.Combine(directoryFullName, fileName);
            }

            FileInfoExt fi = new FileInfoExt(fullNewFileName);
            if (!FileSystem.IsDirectoryExists(fi.DirectoryName))
            {
                FileSystem.CreateDirectory(fi.DirectoryName);
            }
            try
            {
                if (copyFrom.StorageType != FALStorage.iCloudPhotos)
                {
                    FAL.FAL.CopyFile(copyFrom, directoryFullName, fileName);
                }
                else
                {
                    FAL.FAL.MoveFile(copyFrom.FullName, directoryFullName, fileName);
                    Job_Diagnostic.Log($"[iCloud] Moving photo {copyFrom.FullName} to temp {directoryFullName}\\{fileName}");
                }
                // The stored copy takes the source's last write and creation times, so date-based
                // views stay the same after caching.
                FileSystem.SetFileDates(new FileAttribs { Changed = copyFrom.LastWriteTime, Created = copyFrom.CreationTime }, fullNewFileName);
            }
            catch (Exception ex)
            {
                Job_Diagnostic.Log($"Nepodarilo se priorizovane zalohovat {copyFrom.FullName} do {directoryFullName}\\{fileName} protoze : {ex.Message}");
                return null;
            }
            return new FileInfoExt(fullNewFileName);
        }
        #endregion Private Methods
    }
}
