/*
 * Backs the library-management window and the library menu actions with static handlers.
 * Action_Library_Manage fills a LibraryManageContext whose delegates call the On...Click handlers,
 * then shows the window. The window stays in ApplicationModel.CurrentModel.LibraryManager only
 * while it is open, so a second call returns early. Most handlers confirm with a WinForms message
 * box, run database commands through DBInstance, then refresh views or update fields of the open
 * window. Clearing, moving and copying the library report progress through
 * frmMoveDatabaseProgress, and SaveDB is the shared save step that the other handlers call.
 */
using Calretec.Models;
using Calretec.WinUI.LibraryManage;

using Sentry;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using uCoreServices;
using uCoreServices.Jobs;
using uCoreServices.Logger;
using static uCoreServices.Settings;
using uCoreServices.Text;
using uCoreServices.uException;

using uPhoto;
using static uPhoto.TR;

using uStorage;
using static uStorage.AppSettings;
using uStorage.Command;
using uStorage.Data;
using uStorage.Librarian;

using static uStorage.DB;

namespace Calretec.UI.Controller;

public class Library
{
    /// <summary>
    /// The size is the on-disk size of the database folder plus the size that DBSizeCommand
    /// reports. The location is the server name for a network share and the disk name otherwise,
    /// with a matching server or drive label. string.Format passes size, label and location as
    /// arguments 0, 1 and 2 of the frmMain._on format.
    /// </summary>
    internal static string GetLibrarySizeText()
    {
        ulong librarySize = Librarian.GetDirectorySize(AppSetting.Folder_Db) + DBInstance.ExecCommand<ulong>(new DBSizeCommand());
        uCoreServices.FAL.DirectoryInfoExt storage = new(AppSetting.RootPath);
        string location = storage.StorageType == uCoreServices.FAL.FALStorage.NetworkShare ? storage.ServerName : storage.DiskName;
        string format = frmMain._on;
        string sizeText = TextFormatter.Format_FileSize((long)librarySize);
        string locationKind = storage.StorageType == uCoreServices.FAL.FALStorage.NetworkShare ? frmMain._server : frmMain._drive;
        return string.Format(format, sizeText, locationKind, location);
    }

    /// <summary>
    /// Returns at once if a manage window is already open. The field is set before the await and
    /// cleared in finally, so at most one window is open through this method and the guard is
    /// released even if ShowAsync throws.
    /// </summary>
    internal static async void Action_Library_Manage()
    {
        ApplicationModel context = ApplicationModel.CurrentModel;
        if (context.LibraryManager != null)
            return;

        var account = ApiClient.GetCurrentIdentity();
        LibraryManageContext manageContext = new()
        {
            LibrarySize = Library.GetLibrarySizeText()
        };
        // Without a current identity, or when its Notes is null, the name falls back to the
        // no-registered-account text. Removing the account is only offered when an identity
        // exists.
        manageContext.AccountName = account?.Notes ?? uPhoto.TR.Account.no_registered_account;
        manageContext.DatabasePath = AppSetting.RootPath;
        manageContext.StoragePath = uCoreServices.Settings.ProjectSettings.DB.LocalPhotoStorePath;
        manageContext.CanRemoveAccount = account != null;
        // Each delegate calls its handler with a null sender and empty args. The handlers read
        // neither, so the EventHandler-shaped methods serve the window's plain actions unchanged.
        manageContext.RemoveAccount = () => Library.OnRemoveRegistrationClick(null, System.EventArgs.Empty);
        manageContext.ChangeDatabasePath = () => Library.OnChangeDatabasePathClick(null, System.EventArgs.Empty);
        manageContext.ChangeStoragePath = () => Library.OnChangeStoragePathClick(null, System.EventArgs.Empty);
        manageContext.ForgetNotExistingThumbnails = () => Library.OnRemoveThumbnailsClick(null, System.EventArgs.Empty);
        manageContext.RescanFiles = () => Library.OnRescanFilesClick(null, System.EventArgs.Empty);
        manageContext.RemoveEmptyEvents = () => Library.OnRemoveEmptyEventsClick(null, System.EventArgs.Empty);
        manageContext.CopyLibrary = () => Library.OnCopyLibraryClick(null, System.EventArgs.Empty);
        manageContext.ClearLibrary = () => Library.OnClearLibraryClick(null, System.EventArgs.Empty);

        LibraryManageWindow manageWindow = new LibraryManageWindow(manageContext);
        // Set before showing because the handlers below write back to the window through
        // CurrentModel.LibraryManager while it is open.
        context.LibraryManager = manageWindow;
        try
        {
            await manageWindow.ShowAsync(context.WindowHandle, context.MainShell.ActualTheme);
        }
        finally
        {
            // Clearing here lets the next Action_Library_Manage call open a new window.
            context.LibraryManager = null;
        }
    }

    /// <summary>
    /// Any answer but Yes leaves the library untouched. After RemoveAllEmptyEventsCommand runs, the
    /// folder selection handler is rerun with false and the navigation model is refreshed, so the
    /// removed events no longer appear.
    /// </summary>
    internal static void OnRemoveEmptyEventsClick(object sender, System.EventArgs e)
    {
        if (System.Windows.Forms.MessageBox.Show(frmLibraryManage.You_are_about_to_remove_all_empty_Events, BasicConstant.ProductName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation) != System.Windows.Forms.DialogResult.Yes)
        {
            return;
        }

        RemoveAllEmptyEventsCommand command1 = new();
        DBInstance.ExecCommand(command1);

        System.Windows.Forms.MessageBox.Show(frmLibraryManage.Empty_Events_and_Albums_are_removed_with_success, BasicConstant.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);

        ViewChangeHandler.HandleFolderSelection(false);

        ApplicationModel.CurrentModel.LibraryNavigationModel.Refresh();
    }

    internal static void OnRescanFilesClick(object sender, System.EventArgs e)
    {
        if (System.Windows.Forms.MessageBox.Show(frmLibraryManage.You_are_about_to_rescan_all_images_in_the_library, BasicConstant.ProductName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation) != System.Windows.Forms.DialogResult.Yes)
        {
            return;
        }
        // The file list is built from the executor's GetAllFiles through
        // PictureGroupingHelpers.Execute. A FileChangeScanJob started on JobManager then does the
        // rescan, so this method returns before the scan finishes.
        List<PictureFile> files1 = PictureGroupingHelpers.Execute(new PictureFilesProvider(DBInstance.Executor.GetAllFiles));
        FileChangeScanJob job1 = new();
        job1.Items = files1;
        FileChangeScanJob job2 = job1;
        JobManager.Instance.Start(job2);
    }

    internal static void OnRemoveThumbnailsClick(object sender, System.EventArgs e)
    {
        // On Yes, PictureFile_DeleteNotExisting returns how many entries it removed. Only a
        // positive count rebuilds the folder tree with the nested-layout setting and resets the
        // folder covers. For example, a count of 12 is shown through the success format, while 0
        // shows the nothing-to-clean message.
        if (System.Windows.Forms.MessageBox.Show(frmLibraryManage.You_are_about_to_remove_all_thumbnails, BasicConstant.ProductName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes)
        {
            int count1 = DBInstance.ExecCommand<int>(new PictureFile_DeleteNotExisting());
            if (count1 > 0)
            {
                DBInstance.ExecCommand(new RebuildFoldersTree(true, uCoreServices.Settings.ProjectSettings.TreePanel.LayoutNested));
                CollectionFontCache.ResetFolderCovers();
                System.Windows.Forms.MessageBox.Show(string.Format(frmLibraryManage.Thumbnails_are_cleaned_up_with_success, count1), BasicConstant.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(frmLibraryManage.There_are_no_thumbnails_to_clean_up, BasicConstant.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
        }
    }

    /// <summary>
    /// Prefills the backup path with the Path of the last entry in the saved BackupEvents list.
    /// With an empty list the entry's path is left as constructed. SourcePair then runs the backup
    /// dialog with that entry.
    /// </summary>
    internal static void Action_Library_Backup()
    {
        SourcePair sourcePair = new SourcePair();
        BackupEntry backupEntry = new BackupEntry();
        backupEntry.Settings = uCoreServices.Settings.ProjectSettings.LibraryBackup;
        if (backupEntry.Settings.BackupEvents.Count > 0)
        {
            backupEntry.BackupPath = backupEntry.Settings.BackupEvents.Last().Path;
        }

        LibraryBackupDialog backupDialog = new LibraryBackupDialog();
        sourcePair.Run(backupDialog, backupEntry);
    }

    /// <summary>
    /// On Yes, runs Thumbnail_Delete with 1 and saves silently. StoreProxy reads and writes
    /// thumbnail data through the same commands. The success message is formatted with an empty
    /// name, and the account name on the open manage window is reset, so the handler expects that
    /// window to be open.
    /// </summary>
    internal static void OnRemoveRegistrationClick(object sender, System.EventArgs e)
    {
        if (System.Windows.Forms.MessageBox.Show(frmMain.You_are_about_to_remove_your_registration, BasicConstant.ProductName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
        {
            DBInstance.ExecCommand(new Thumbnail_Delete(1));
            SaveDB(true);
            System.Windows.Forms.MessageBox.Show(string.Format(frmMain.Account_0_was_removed_from_application, String.Empty), BasicConstant.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            ApplicationModel.CurrentModel.LibraryManager.AccountName = uPhoto.TR.Account.no_registered_account;
        }
    }

    /// <summary>
    /// Two checks come before the confirmation: no foreground jobs may be running, and the root
    /// folder must exist. The clear then stops the background workers, deletes cover files and the
    /// thumbnail folder, clears the database, restores saved thumbnail data, saves, and restarts
    /// the workers.
    /// </summary>
    internal static void OnClearLibraryClick(object sender, System.EventArgs e)
    {
        if (JobManager.Instance.HasForegroundJobs())
        {
            System.Windows.Forms.MessageBox.Show(frmLibraryManage.There_are_running_imports, BasicConstant.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            return;
        }

        if (!System.IO.Directory.Exists(AppSetting.RootPath))
        {
            System.Windows.Forms.MessageBox.Show(string.Format(uPhoto.TR.Library.DatabaseUnavailableMessage, AppSetting.RootPath), uPhoto.TR.Library.DatabaseUnavailableTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            return;
        }

        if (System.Windows.Forms.MessageBox.Show(frmMain.You_are_about_to_clear_the_Library, BasicConstant.ProductName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
        {
            return;
        }

        // Whether face detection was running is read before stopping it, so it is only restarted
        // at the end if it was running. The other workers are restarted without that check.
        bool wasRunning = !ApplicationModel.CurrentModel.FaceDetector.Paused;
        ApplicationModel.CurrentModel.FaceDetector.Stop(true);
        ApplicationModel.CurrentModel.FaceDetector.ClearQueue();
        ThumbnailPipeline.LiveAlbumUpdater?.Stop();
        ThumbnailPipeline.ScheduledScan?.Stop();

        Calretec.BusinessLogic.GeoApi.GeoEngine.Stop();

        new uCoreServices.FAL.DirectoryInfoExt(AppSetting.RootPath);
        // Cover files are collected with the frmMain._cover_l_ search pattern across all
        // subfolders of the thumbnail folder. The count fixes the progress range before any file
        // is deleted.
        List<string> savedCovers = Directory.GetFiles(AppSetting.Folder_Thumbs, frmMain._cover_l_, System.IO.SearchOption.AllDirectories).ToList();

        frmMoveDatabaseProgress progressWindow = new frmMoveDatabaseProgress();
        progressWindow.Show();
        progressWindow.Init(string.Empty, savedCovers.Count, frmMain.Deleting_Cover);
        int processedCount = 0;

        // The counter advances before each delete, so a cover that cannot be deleted still moves
        // the bar. That failure is logged and the loop goes on to the next file.
        savedCovers.ForEach(coverPath =>
        {
            processedCount++;
            progressWindow.UpdateProgress(processedCount, savedCovers.Count);

            try
            {
                File.Delete(coverPath);
            }
            catch
            {
                uCoreServices.Logger.Logger.Append("Cannot delete cover " + coverPath);
            }
        });

        progressWindow.Close();

        // Recursive delete of the thumbnail folder; like the cover loop, a locked file is logged
        // and the clear goes on.
        try
        {
            System.IO.Directory.Delete(AppSetting.Folder_Thumbs, true);
        }
        catch (Exception ex)
        {
            uCoreServices.Logger.Logger.Append("Cannot delete the thumbnail folder: " + ex.Message);
        }
        // Thumbnail data is read with argument 200 before the database is cleared and is added
        // back after ClearLibrary, so it survives the clear.
        byte[] thumbnails = DBInstance.Executor.GetTumbnailArray(200);

        ThumbnailsEngine.Instance.ClearFile();

        // After the clear, views and settings are refreshed first. The saved thumbnails are then
        // re-added and the executor's folder-cover builder is set to ShellActions.BuildFolderCover
        // before the silent save.
        uStorage.DB.ClearLibrary();
        Logger.Append("Library files are deleted");
        ApplyThumbViewerSettings();
        DBInstance.ExecCommand(new Thumbnail_Add(thumbnails));
        DBInstance.Executor.BuildFolderCover = new System.Func<System.Collections.Generic.List<DbBase>, byte[]>(ShellActions.BuildFolderCover);
        SaveDB(true);
        // Navigating to the events node shows the emptied library, and the size text on the open
        // manage window is recomputed.
        AlbumSourceRegistry.Navigate(new uState(ApplicationModel.CurrentModel.EventsNode));
        ApplicationModel.CurrentModel.LibraryManager.LibrarySize = Library.GetLibrarySizeText();
        if (wasRunning)
        {
            ApplicationModel.CurrentModel.FaceDetector.Start();
        }
        ThumbnailPipeline.LiveAlbumUpdater?.Start();
        ThumbnailPipeline.ScheduledScan?.Start();
        Calretec.BusinessLogic.GeoApi.GeoEngine.Start();
        System.Windows.Forms.MessageBox.Show(frmMain.Library_is_cleaned_with_success, BasicConstant.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
    }

    /// <summary>
    /// OnClearLibraryClick calls this after the database is cleared. It refreshes the tree and
    /// navigation, sets the slideshow delay to 5 in both the data context and the project settings,
    /// saves the machine identity and starts the background task.
    /// </summary>
    internal static void ApplyThumbViewerSettings()
    {
        CallbackHolder.RefreshTreeView();
        ApplicationModel.CurrentModel.LibraryNavigationModel.Refresh();

        Settings_ThumbViewer thumbViewer = uCoreServices.Settings.ProjectSettings.ThumbViewer;
        DataContext dataContext = DataContext.Instance;
        dataContext.Slideshow_Delay = 5;
        thumbViewer.Slideshow_Delay = 5;
        ApplicationInitializer.ApplicationInitializer.SaveMachineIdentity();
        ApplicationInitializer.ApplicationInitializer.StartBackgroundTask();
    }

    /// <summary>
    /// No confirmation is asked, and the folder dialog is disposed in finally. SetLocalPhotoStore
    /// reports whether the selected path was accepted. On success the open manage window, if there
    /// is one, shows the stored setting value rather than the raw selection.
    /// </summary>
    internal static void OnChangeStoragePathClick(object sender, System.EventArgs e)
    {
        System.Windows.Forms.FolderBrowserDialog browserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
        try
        {
            if (browserDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (ImportActions.SetLocalPhotoStore(browserDialog1.SelectedPath))
                {
                    System.Windows.Forms.MessageBox.Show(string.Format(frmMain.Local_photo_store_is_changed_to, browserDialog1.SelectedPath), BasicConstant.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    if (ApplicationModel.CurrentModel.LibraryManager != null)
                    {
                        ApplicationModel.CurrentModel.LibraryManager.StoragePath = uCoreServices.Settings.ProjectSettings.DB.LocalPhotoStorePath;
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(string.Format(frmMain.The_selected_location_0_can_not_be_used, browserDialog1.SelectedPath), BasicConstant.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }
            }
        }
        finally
        {
            browserDialog1.Dispose();
        }
    }

    /// <summary>
    /// Progress callback given to Librarian.MoveDatabase. It pumps the WinForms message queue
    /// before and after updating the static frmMoveDatabaseProgress.This, so the window can repaint
    /// while a move runs on the UI thread.
    /// </summary>
    internal static void ReportCopyProgress(int copied, int total)
    {
        System.Windows.Forms.Application.DoEvents();
        frmMoveDatabaseProgress.This.UpdateProgress(copied, total);
        System.Windows.Forms.Application.DoEvents();
    }
    /// <summary>
    /// The folder dialog starts at the current root. Access-rights and low-disk-space exceptions
    /// get their own messages, and any other exception shows its full text. Each catch closes the
    /// progress form before showing its message.
    /// </summary>
    internal static void OnChangeDatabasePathClick(object sender, System.EventArgs e)
    {
        frmMoveDatabaseProgress progressForm = new frmMoveDatabaseProgress();
        {
            try
            {
                using (var browserDialog = new System.Windows.Forms.FolderBrowserDialog
                {
                    SelectedPath = AppSetting.RootPath
                })
                {
                    if (browserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {

                        // If the chosen folder already holds a database, MoveDatabaseDialog
                        // decides what happens. No switches settings to that database without
                        // moving anything, Cancel aborts, and any other result falls through to
                        // moving the current database there.
                        if (uStorage.DB.TestIsDBPresentAtPath(browserDialog.SelectedPath))
                        {
                            using (var databaseDialog = new MoveDatabaseDialog())
                            {
                                databaseDialog.SetExistingLibraryPath(browserDialog.SelectedPath);
                                var result = databaseDialog.ShowDialog();
                                if (result == System.Windows.Forms.DialogResult.No)
                                {
                                    DBInstance.SetDBPathSettings(browserDialog.SelectedPath);
                                    ApplicationModel.CurrentModel.LibraryManager.DBPath = browserDialog.SelectedPath;
                                    System.Windows.Forms.MessageBox.Show(string.Format(frmMain.Calretec_has_switched_to_database_at, browserDialog.SelectedPath), BasicConstant.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                    return;
                                }
                                else if (result == System.Windows.Forms.DialogResult.Cancel)
                                {
                                    return;
                                }
                            }
                        }

                        progressForm.Init(browserDialog.SelectedPath, 100, null);
                        progressForm.Show();

                        // SaveDB(false) shows the retry dialog on failure. A false result means
                        // the save did not succeed, so nothing is moved and an error message is
                        // shown instead.
                        if (SaveDB(false))
                        {
                            MoveDBResult moveResult = new MoveDBResult();
                            ulong databaseSize = DBInstance.ExecCommand<ulong>(new DBSizeCommand());
                            // The move is called with false here and with true from
                            // OnCopyLibraryClick. Settings are saved and the window's DBPath is
                            // updated whether or not the move succeeds.
                            moveResult = Librarian.MoveDatabase(AppSetting.RootPath, browserDialog.SelectedPath, databaseSize, Library.ReportCopyProgress, false);
                            AppSetting.Save();
                            ApplicationModel.CurrentModel.LibraryManager.DBPath = browserDialog.SelectedPath;
                            progressForm.Close();
                            if (moveResult.Success)
                            {
                                // The message shows AppSetting.RootPath as it reads after the
                                // move.
                                System.Windows.Forms.MessageBox.Show(string.Format(frmMain.Database_is_moved_to_0, AppSetting.RootPath), BasicConstant.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                            }
                            else
                            {
                                // A failed move with an empty message shows nothing.
                                if (!string.IsNullOrEmpty(moveResult.Message))
                                {
                                    System.Windows.Forms.MessageBox.Show(moveResult.Message, BasicConstant.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                }
                            }
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("Следует устранить ошибки в работе с текущей базой данных и повторить смену базы. Рекомендуется не закрывая текущую базу данных создать бэкап и отправить его в службу поддержки(info@photo-library.org).", BasicConstant.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        }
                    }
                }
            }
            catch (NotRightAccessToFolderException ex_nra)
            {
                progressForm.Close();
                System.Windows.Forms.MessageBox.Show(string.Format(frmMain.Calretec_has_no_access_to_selected_location, ex_nra.Location), BasicConstant.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            catch (LowDiscSpaceException ex_low)
            {
                progressForm.Close();
                // Required and Actual are byte counts formatted as file sizes. For example, a
                // shortfall shows the required size beside the smaller free size at that location.
                System.Windows.Forms.MessageBox.Show(string.Format(frmMain.There_is_no_enough_free_space_at_location, ex_low.Location, TextFormatter.Format_FileSize((long)ex_low.Required), TextFormatter.Format_FileSize((long)ex_low.Actual)), BasicConstant.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                progressForm.Close();
                System.Windows.Forms.MessageBox.Show(string.Format(frmMain.Unexpected_error_is_occured_on_moving_database, ex.ToString()), BasicConstant.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }
    }


    /// <summary>
    /// Refuses a target folder that already holds a database. The copy then runs on a thread-pool
    /// task, so this method returns while copying goes on.
    /// </summary>
    internal static void OnCopyLibraryClick(object sender, System.EventArgs e)
    {
        using System.Windows.Forms.FolderBrowserDialog browserDialog1 = new()
        {
            SelectedPath = AppSetting.RootPath
        };
        frmMoveDatabaseProgress progressWindow = new();

        if (browserDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
            if (uStorage.DB.TestIsDBPresentAtPath(browserDialog1.SelectedPath))
            {
                System.Windows.Forms.MessageBox.Show(string.Format(frmMain.There_is_another_Calretec_library, browserDialog1.SelectedPath), BasicConstant.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }

            progressWindow.Init(browserDialog1.SelectedPath, 100, null);
            progressWindow.Show();

            // The copy runs off the UI thread; the progress window is closed either way, and a
            // failed copy's message is shown.
            Task.Run(() =>
            {
                MoveDBResult copyResult = new MoveDBResult();
                try
                {
                    // An exception thrown by the copy is stored as the result's message, so the
                    // failure branch below can show it.
                    copyResult = Librarian.MoveDatabase(AppSetting.RootPath, browserDialog1.SelectedPath, DBInstance.ExecCommand<ulong>(new DBSizeCommand()), Library.ReportCopyProgress, true);
                }
                catch (Exception ex)
                {
                    copyResult.Message = ex.Message;
                }

                // WinForms windows and message boxes are reached through RunOnUiThread because
                // this code runs off the UI thread.
                CloseProgressWindow(progressWindow);
                if (!copyResult.Success)
                {
                    ApplicationModel.CurrentModel.RunOnUiThread(() => System.Windows.Forms.MessageBox.Show(copyResult.Message, BasicConstant.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error));
                }
            });
        }
    }

    /// <summary>
    /// Marshals to the UI thread, shows the done text on the window, then closes it.
    /// </summary>
    private static void CloseProgressWindow(frmMoveDatabaseProgress op_library_backup_event)
    {
        ApplicationModel.CurrentModel.RunOnUiThread(() => {
            op_library_backup_event.Init(string.Empty, 100, frmMain._done);
            op_library_backup_event.Close();
        });
    }

    /// <summary>
    /// Shows a progress window while saving with the retry dialog enabled. The saved message only
    /// appears when the save succeeds, and the window is closed either way.
    /// </summary>
    internal static void Action_SaveLibrary()
    {
        frmMoveDatabaseProgress form = new frmMoveDatabaseProgress();
        form.Show();
        form.Init(string.Empty, 100, frmLibraryManage.Saving_Library);
        if (SaveDB(false))
        {
            System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(frmLibraryManage.The_Library_is_saved);
        }
        form.Close();
    }

    /// <summary>
    /// Saves app settings once, then tries the database save in a loop and returns true on the
    /// first success. A failure is logged and sent to Sentry with tags. With silentFail it returns
    /// false at once. Otherwise ProductInfoForm shows the problem for the database folder, and
    /// Retry loops again while any other answer returns false. exiting is only passed on to that
    /// dialog.
    /// </summary>
    public static bool SaveDB(bool silentFail, bool exiting = false)
    {
        AppSetting.Save();
        while (true)
        {
            // Reset on every pass so the error from a failed attempt does not carry into a retry.
            Exception exSave = null;
            try
            {
               DBInstance.sSaveDB();
            }
            catch (Exception ex)
            {
                exSave = ex;
                uCoreServices.Logger.Logger.Append(ex.ToString());
                SentrySdk.CaptureException(ex, (Scope s) =>
                {
                    s.SetTag("improved_error", "true");
                    s.SetTag("method", "Library.SaveDB");
                    s.SetTag("operation", "database_save");
                    s.CaptureLdmsNode(uCoreServices.UI.MainWindowTree.Instance?.SelectedSource);

                    // Add error tags
                    s.SetTag("error.category", "database_operation");
                    s.SetTag("error.severity", "medium");
                    s.SetTag("error.action", "user_can_retry_save_operation");
                });
            }
            if (exSave != null)
            {
                if (!silentFail)
                {
                    new uCoreServices.FAL.DirectoryInfoExt(AppSetting.Folder_Db);
                    ProductInfoForm problemDialog = new ProductInfoForm();
                    problemDialog.SetSaveProblem(AppSetting.Folder_Db, exiting);
                    System.Windows.Forms.DialogResult dialogResult = problemDialog.ShowDialog();
                    uCoreServices.Logger.Logger.Append("Library.SaveDB " + dialogResult.ToString());
                    if (dialogResult == System.Windows.Forms.DialogResult.Retry)
                    {
                        continue;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            break;
        }

        return true;
    }
}
