using System;
using System.IO;
using static uStorage.AppSettings;
using uCoreServices.Logger;
using uCoreServices.uException;

namespace uStorage;

// Where the library files are - the single place that knows the file names.
internal static class DbStorage
{
    public static string MainFile => AppSettings.AppSetting.DbFile;
    public static string BackupFile => AppSettings.AppSetting.DbFileBackUp;
    public static string IndexFile => AppSettings.AppSetting.DbUsearchIndexFile;
    public static string IndexTempFile => AppSettings.AppSetting.DbUsearchIndexFile + ".tmp";

    private static string TempFile => AppSettings.AppSetting.DbFileTemp;

    // A file counts only if it exists and is not empty (v4857).
    public static bool HasData(string path) =>
        File.Exists(path) && new FileInfo(path).Length > 0;

    /// <summary>
    /// FileMode.Create truncates a leftover temp file from an earlier failed save.
    /// </summary>
    public static FileStream CreateTemp() =>
        new FileStream(TempFile, FileMode.Create, FileAccess.Write);

    // Atomic replacement of the file; if the main one has data, it becomes the backup.
    public static void CommitSnapshot(bool rotateBackup)
    {
        // File.Replace needs an existing destination, so a missing or empty main file is moved in
        // without rotation.
        if (rotateBackup && HasData(MainFile))
            File.Replace(TempFile, MainFile, BackupFile, true);
        else
            File.Move(TempFile, MainFile, overwrite: true);
    }

    /// <summary>
    /// The index has no backup; its temp file simply replaces the index.
    /// </summary>
    public static void CommitIndex() => File.Move(IndexTempFile, IndexFile, overwrite: true);

    /// <summary>
    /// Deletes the whole library folder recursively, including the backup and the index.
    /// </summary>
    public static void DeleteLibrary() => Directory.Delete(AppSettings.AppSetting.Folder_Db, true);

    public static void CreateFolderOrFallback(string path)
    {
        Logger.Append(string.Format("Init db with path {0}", path));
        try
        {
            Directory.CreateDirectory(path);
        }
        catch
        {
            // it does not exists
            Logger.Append(string.Format("Init db: path {0} does not exist", path));

            Logger.Append(string.Format("Failed to use default path {0}", path));

            // in order to not touch DB - we should stop an app
            throw new DefaultDBPathNoAccessException("Calretec failed to access the location "
                + path + " \nApplication can not continue");
        }
    }
}
