/*
 * Moves or copies the library's storage folders to a new root and reports how it went.
 * MoveDatabase is the entry point: it rejects a null or unchanged target, runs MoveDbFiles through
 * DB.ChangeFiles, and after a full move switches the application root path and recreates thumbnail
 * paths. MoveDbFiles checks the target with GetFreeSpaceByDir, ValidateDiscSpace and
 * ValidateAccessRight, copies with DirectoryHelper.CopyDirectory, then deletes the old folders
 * unless copyOnly is set. Failures arrive either as thrown exceptions, which MoveDatabase turns
 * into messages, or as flags on MoveDBResult.
 */
using System.Linq;
using System;
using static uStorage.AppSettings;
using uCoreServices.Enumerations;
using uCoreServices.Text;
using uCoreServices.uException;

namespace uStorage.Librarian;

public class PathContainsLibraryAlreadyException : Exception
{
    public PathContainsLibraryAlreadyException()
    {
    }
}
public class Librarian
{
    private Instance _instance;
    public Instance Instance { get => _instance; }

    /// <summary>
    /// C# lock is re-entrant on one thread, so SaveLibrary can call IsValidLibraryOnPath, which
    /// takes this same lock again, without blocking.
    /// </summary>
    [NonSerialized]
    private object _semaforIO = new object();

    public Librarian()
    {
        _instance = null;
    }
    public void CreateEmptyLibrary()
    {
        lock (_semaforIO)
        {
        }
    }


    public void LoadLibrary(String path)
    {
        lock (_semaforIO)
        {
        }
    }

    public void SaveLibrary(String path)
    {
        lock (_semaforIO)
        {
            bool res = IsValidLibraryOnPath(path);
            if (res)
                throw new PathContainsLibraryAlreadyException();
        }
    }
    public void SaveAndOverwriteLibrary(String path)
    {
        lock (_semaforIO)
        {
        }
    }
    public bool IsValidLibraryOnPath(string path)
    {
        lock (_semaforIO)
        {
        }
        return false;
    }

    /// <summary>
    /// Steps run in a fixed order: create the target, check space, check write access, copy, then
    /// delete the sources. A failure in any check throws before anything is copied, so the old
    /// location stays untouched.
    /// </summary>
    private static MoveDBResult MoveDbFiles(string newPath, ulong thumbsSize, DirectoryCopyingProgress progressdelegate, bool copyOnly = false)
    {
        var ret = new MoveDBResult();
        try
        {
            System.IO.Directory.CreateDirectory(newPath);
        }
        catch (Exception e)
        {
            // Any failure to create the target folder is reported as an access problem for
            // newPath.
            throw new NotRightAccessToFolderException(newPath);
        }

        // The thumbnail folder is not measured here; its size comes from the caller. For example,
        // a 2 GB Db folder, a 1 GB Geocache and thumbsSize of 3 GB give a total of 6 GB.
        ulong totalsize = (Librarian.GetDirectorySize(AppSetting.Folder_Db) + Librarian.GetDirectorySize(AppSetting.Folder_Geocache) + thumbsSize);
        if (!Librarian.ValidateDiscSpace(newPath, totalsize))
        {
            var free = Librarian.GetFreeSpaceByDir(newPath);
            throw new LowDiscSpaceException(totalsize, free, newPath);
        }

        if (!Librarian.ValidateAccessRight(newPath))
        {
            throw new NotRightAccessToFolderException(newPath);
        }

        try
        {
            // Copies into the fixed subfolder names UserData3, Geocache and Thumbs, overwriting
            // existing files; only the last two copies report progress.
            DirectoryHelper.CopyDirectory(AppSetting.Folder_Db, System.IO.Path.Combine(newPath, "UserData3"), true);
            DirectoryHelper.CopyDirectory(AppSetting.Folder_Geocache, System.IO.Path.Combine(newPath, "Geocache"), true, progressdelegate);
            DirectoryHelper.CopyDirectory(AppSetting.Folder_Thumbs, System.IO.Path.Combine(newPath, "Thumbs"), true, progressdelegate);
        }
        catch (Exception e)
        {
            // A copy failure comes back as a flag rather than an exception, and it returns before
            // the delete step, so no source is removed.
            ret.FailedToCopy = true;
            ret.Exception = e;
            return ret;
        }

        // Deletes Geocache, then Thumbs, then the database through DbStorage; the first failure
        // skips the steps after it.
        if (copyOnly == false)
        {
            try
            {

                System.IO.Directory.Delete(AppSetting.Folder_Geocache, true);
                System.IO.Directory.Delete(AppSetting.Folder_Thumbs, true);
                DbStorage.DeleteLibrary();
            }
            catch (Exception e)
            {
                ret.FailedToDeleteFiles = true;
                ret.Exception = e;
            }
        }

        // Also reached after a failed delete, so callers must check FailedToDeleteFiles as well as
        // Success.
        ret.Success = true;
        return ret;

    }

    /// <summary>
    /// Write access is probed by creating, writing and deleting test.txt in dir; any exception
    /// along the way yields false. The path is built with a backslash separator.
    /// </summary>
    private static bool ValidateAccessRight(string dir)
    {
        try
        {
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(dir + @"\test.txt"))
            {
                sw.Write("Test");
            }
            System.IO.File.Delete(dir + @"\test.txt");
        }
        catch (Exception e)
        {
            return false;
        }

        return true;
    }

    public static ulong GetDirectorySize(string path)
    {
        // Sums the lengths of all files in every subfolder; DirectoryInfo throws if the folder
        // does not exist, and that exception reaches MoveDatabase's general catch.
        return (ulong)new System.IO.DirectoryInfo(path)
            .EnumerateFiles("*", System.IO.SearchOption.AllDirectories)
            .Sum(fi => fi.Length);
    }

    private static bool ValidateDiscSpace(string dir, ulong size)
    {
        var free = GetFreeSpaceByDir(dir);
        // UInt64.MaxValue means the drive could not be found and counts as enough space. Otherwise
        // free space must be strictly greater than size: 10 GB free for a 10 GB total fails.
        if (free != UInt64.MaxValue && free <= size)
        {
            // LowDiscSpaceException
            return false;
        }
        return true;
    }

    private static ulong GetFreeSpaceByDir(string dir)
    {
        // Matches the path's start against each drive root, ignoring case, so "d:\Lib" matches
        // "D:\" and reads drive D; a path that starts with no drive root gets UInt64.MaxValue.
        foreach (string d in System.IO.Directory.GetLogicalDrives())
        {
            if (dir.StartsWith(d, StringComparison.OrdinalIgnoreCase))
            {
                return (ulong)new System.IO.DriveInfo(d[0].ToString()).AvailableFreeSpace;
            }
        }

        return UInt64.MaxValue;
    }

    /// <summary>
    /// Never throws for failures inside the move itself: those become Message and Exception on the
    /// result. Only a null or unchanged target throws, before anything runs.
    /// </summary>
    public static MoveDBResult MoveDatabase(string oldLocation, string newlocation, ulong thumbsSize, DirectoryCopyingProgress progressdelegate, bool copyOnly)
    {
        if (newlocation == null)
            throw new NullReferenceException("Location path cannot be null");

        if (newlocation.Equals(AppSetting.RootPath, StringComparison.OrdinalIgnoreCase))
        {
            throw new ArgumentOutOfRangeException("Target DBRootPath path is equal to current, can not copy");
        }

        uCoreServices.Logger.Logger.Append("Copy DB to " + newlocation);
        var ret = new MoveDBResult();
        try
        {
            // The result of MoveDbFiles passes back through DB.ChangeFiles into ret.
            ret = DB.ChangeFiles(() =>
            {
                var res2 = MoveDbFiles(newlocation, thumbsSize, progressdelegate, copyOnly);
                // The root path changes only after a full move; a copyOnly run or a failed copy
                // leaves the current root in place.
                if (res2.Success && copyOnly == false)
                {
                    AppSetting.SetRootPath(newlocation);
                    uCoreServices.ThumbnailsEngine.CreatePaths();
                }
                return res2;
            });
        }
        catch (NotRightAccessToFolderException e)
        {
            uCoreServices.Logger.Logger.Append("CopyDatabase NotRightAccessToFolderException " + newlocation);
            uCoreServices.Logger.Logger.Append(e.ToString());

            ret.Message = "Failed to copy Library into " + newlocation + " because the location is unavailable or no permissions to write";
            ret.Exception = e;
        }
        catch (LowDiscSpaceException e)
        {
            uCoreServices.Logger.Logger.Append("CopyDatabase LowDiscSpaceException " + newlocation);
            uCoreServices.Logger.Logger.Append(e.ToString());

            ret.Message = "It's not possible to copy Library into " + newlocation + " because there is no sufficient free space on the target drive.\nRequired " + TextFormatter.Format_FileSize((long)e.Required);
            ret.Exception = e;
        }
        catch (Exception e)
        {
            uCoreServices.Logger.Logger.Append("CopyDatabase Exception " + newlocation);
            uCoreServices.Logger.Logger.Append(e.ToString());

            ret.Message = "An error occured during copying Library into " + newlocation + " \n\nError " + e.ToString();
            ret.Exception = e;
        }

        // FailedToCopy and FailedToDeleteFiles are never set together, because MoveDbFiles returns
        // right after a copy failure.
        if (ret.FailedToCopy)
        {
            uCoreServices.Logger.Logger.Append("CopyDatabase FailedToCopy Exception " + newlocation);
            uCoreServices.Logger.Logger.Append(ret.Exception.ToString());

            ret.Message = "An error occured during copying Library into " + newlocation + " \n\nError " + ret.Exception.ToString();
        }
        if (ret.FailedToDeleteFiles)
        {
            uCoreServices.Logger.Logger.Append("CopyDatabase FailedToDeleteFiles Exception " + newlocation);
            uCoreServices.Logger.Logger.Append(ret.Exception.ToString());

            ret.Message = $"Library is moved into {newlocation}\n\nAn error occured during deleting files in the old location {oldLocation} \n\nPlease check and delete files manually if needed.\n\nError {ret.Exception.ToString()}";
        }

        if (ret.Success)
        {
            uCoreServices.Logger.Logger.Append("DB is moved to " + newlocation);
        }
        else
        {
            uCoreServices.Logger.Logger.Append("DB is NOT moved to " + newlocation);
        }
        return ret;
    }

}

/// <summary>
/// Success is true once the copy finished, even when deleting the old files failed; Exception holds
/// whichever failure was recorded last.
/// </summary>
public class MoveDBResult
{
    public bool Success;
    public bool FailedToDeleteFiles;
    public bool FailedToCopy;
    public Exception Exception;
    public string Message;
}
public static class DirectoryHelper
{
    /// <summary>
    /// Copies files first and then recurses into each subfolder, creating destination folders as it
    /// goes.
    /// </summary>
    public static void CopyDirectory(string sourceDir, string destinationDir, bool overwrite, DirectoryCopyingProgress feedback = null)
    {
        if (!System.IO.Directory.Exists(sourceDir))
            throw new System.IO.DirectoryNotFoundException("Source directory not found: " + sourceDir);

        var dir = new System.IO.DirectoryInfo(sourceDir);

        System.IO.Directory.CreateDirectory(destinationDir);

        var files = dir.GetFiles();

        int count = files.Length;
        int current = 0;

        foreach (var file in files)
        {
            var destFile = System.IO.Path.Combine(destinationDir, file.Name);
            file.CopyTo(destFile, overwrite);
            // Pre-increment makes the first report (1, count) and the last (count, count) for this
            // folder's own files.
            feedback?.Invoke(++current, count);
        }

        foreach (var subDir in dir.GetDirectories())
        {
            var destSubDir = System.IO.Path.Combine(destinationDir, subDir.Name);
            // The feedback delegate is not passed down, so progress is reported only for files
            // directly in the top folder.
            CopyDirectory(subDir.FullName, destSubDir, overwrite);
        }
    }
}
