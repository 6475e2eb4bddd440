using System;
using System.IO;
using uCoreServices;
using static uStorage.AppSettings;

namespace uStorage.Librarian;

/// <summary>
/// The work behind the library backup dialog. A backup is the library's own copy, as "Copy library" makes it: the library is saved,
/// then its folders (UserData3, Geocache, Thumbs) are copied under the chosen folder. A restore
/// puts that copy's database files (AppSettings.FilesOfDB) and thumbnails back and opens the
/// library from them.
/// </summary>
public static class LibraryBackup
{
    /// <summary>
    /// Backs the library up into folder; a backup that succeeds is recorded in settings.
    /// </summary>
    public static MoveDBResult Backup(string folder, Settings_LibraryBackup settings)
    {
        DB.DBInstance.sSaveDB();
        MoveDBResult result = Librarian.MoveDatabase(AppSetting.RootPath, folder, DB.DBInstance.ExecCommand<ulong>(new Command.DBSizeCommand()), null, true);
        if (result.Success)
        {
            settings.BackupEvents.Add(new Settings_LibraryBackup_Event { Path = folder, Time = DateTime.Now });
        }
        return result;
    }

    /// <summary>
    /// Restores the library from a backup in folder; false, with nothing changed, when the folder
    /// holds no backup.
    /// </summary>
    public static bool Restore(string folder)
    {
        string backupDb = Path.Combine(folder, FOLDER_DB);
        if (!DbStorage.HasData(Path.Combine(backupDb, FileName_DbPath)))
        {
            return false;
        }

        DB.RestoreLibrary(() =>
        {
            foreach (string name in AppSetting.FilesOfDB())
            {
                if (File.Exists(Path.Combine(backupDb, name)))
                {
                    File.Copy(Path.Combine(backupDb, name), Path.Combine(AppSetting.Folder_Db, name), true);
                }
            }
            if (Directory.Exists(Path.Combine(folder, FOLDER_THUMBS)))
            {
                DirectoryHelper.CopyDirectory(Path.Combine(folder, FOLDER_THUMBS), AppSetting.Folder_Thumbs, true);
            }
        });
        return true;
    }
}
