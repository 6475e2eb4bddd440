using System;
using System.Linq;
using System.Windows.Forms;
using Sentry;
using uStorage;
using uCoreServices;

// The helpers Calretec.UI.Controller.Library calls.

namespace uPhoto
{
    public partial class TR
    {
        public partial class frmMain
        {
            /// <summary>File pattern of the folder covers saved under the thumbnails folder.</summary>
            public static string _cover_l_ => TR.Translate("frmMain._cover_l_", "frmMain._cover_l_");

            public static string Deleting_Cover => TR.Translate("frmMain.Deleting_Cover", "frmMain.Deleting_Cover");

            public static string _done => TR.Translate("frmMain._done", "frmMain._done");
        }
    }
}

namespace uCoreServices.UI
{
    /// <summary>
    /// The main window's library tree as error reports see it: the source selected in it is the
    /// current navigation state's.
    /// </summary>
    internal sealed class MainWindowTree
    {
        internal static MainWindowTree Instance { get; } = new MainWindowTree();

        internal uState SelectedSource => uCoreServices.DataContext.Instance?.CurrentState;
    }
}

internal static class LibraryScopeExtensions
{
    /// <summary>Adds the selected library node to an error report.</summary>
    internal static void CaptureLdmsNode(this Scope scope, uState source)
    {
        if (source != null)
            scope.SetExtra("ldms_node", source.ToString());
    }
}

/// <summary>
/// The controller of the library backup dialog, as LibraryBackupController is for the older
/// LibraryBackupView: it holds the dialog and the entry and does the work of its buttons.
/// </summary>
internal sealed partial class SourcePair
{
    /// <summary>
    /// Shows the library backup dialog for the given settings; Backup library and Restore library
    /// run uStorage.Librarian.LibraryBackup with the entry's path.
    /// </summary>
    internal void Run(LibraryBackupDialog backupDialog, BackupEntry backupEntry)
    {
        dialog = backupDialog;
        entry = backupEntry;
        dialog.Bind(ChangePath, Backup, Restore);
        dialog.Render(entry);
        dialog.ShowDialog();
    }

    /// <summary>As LibraryBackupController._ChangePath: the picker starts at the current path if it exists.</summary>
    private void ChangePath(object sender, EventArgs e)
    {
        using FolderBrowserDialog dlg = new FolderBrowserDialog();
        if (!string.IsNullOrEmpty(entry.BackupPath) && uCoreServices.IO.FileSystem.IsDirectoryExists(entry.BackupPath))
        {
            dlg.SelectedPath = entry.BackupPath;
        }
        if (dlg.ShowDialog() == DialogResult.OK)
        {
            entry.BackupPath = dlg.SelectedPath;
            dialog.Render(entry);
        }
    }

    private void Backup(object sender, EventArgs e)
    {
        // With no path chosen yet, the folder is asked for first.
        if (string.IsNullOrEmpty(entry.BackupPath))
            ChangePath(sender, e);
        if (string.IsNullOrEmpty(entry.BackupPath))
            return;
        try
        {
            uStorage.Librarian.MoveDBResult result = uStorage.Librarian.LibraryBackup.Backup(entry.BackupPath, entry.Settings);
            // The recorded backup is kept with the settings at once, as the library move does.
            uStorage.AppSettings.AppSetting.Save();
            MessageBox.Show(result.Success ? string.Format(uPhoto.TR.frmMain.Database_is_copied_to_0_with_success, entry.BackupPath) : result.Message, uPhoto.BasicConstant.ProductName, MessageBoxButtons.OK, result.Success ? MessageBoxIcon.Information : MessageBoxIcon.Error);
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, uPhoto.BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        dialog.Render(entry);
    }

    /// <summary>
    /// Restores the library from the entry's path and shows it as the library management's clear
    /// does after the library is replaced.
    /// </summary>
    private void Restore(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(entry.BackupPath) || !uStorage.Librarian.LibraryBackup.Restore(entry.BackupPath))
        {
            MessageBox.Show(string.Format(uPhoto.TR.Library.DatabaseUnavailableMessage, entry.BackupPath), uPhoto.TR.Library.DatabaseUnavailableTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }
        Calretec.UI.Controller.Library.ApplyThumbViewerSettings();
        DB.DBInstance.Executor.BuildFolderCover = new Func<System.Collections.Generic.List<uStorage.Data.DbBase>, byte[]>(ShellActions.BuildFolderCover);
        AlbumSourceRegistry.Navigate(new uState(Calretec.Models.ApplicationModel.CurrentModel.EventsNode));
        MessageBox.Show(uPhoto.TR.frmMain.Process_is_completed_with_success, uPhoto.BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }
}

internal sealed partial class LibraryBackupDialog
{
    /// <summary>
    /// Wires the buttons (the designer half holds no events): Change... picks the folder, Backup
    /// library and Restore library raise the handlers the dialog keeps.
    /// </summary>
    internal void Bind(EventHandler change, EventHandler backup, EventHandler restore)
    {
        backupHandler = backup;
        restoreHandler = restore;
        changeButton.Click += change;
        backupButton.Click += (s, e) => backupHandler(s, e);
        restoreButton.Click += (s, e) => restoreHandler(s, e);
    }

    /// <summary>
    /// As LibraryBackupView.Render: the last backup event's time and path, or "never" and "-".
    /// </summary>
    internal void Render(BackupEntry entry)
    {
        if (entry.Settings.BackupEvents.Count > 0)
        {
            lastBackupPathValueLabel.Text = entry.Settings.BackupEvents.Last().Path;
            lastBackupDateValueLabel.Text = entry.Settings.BackupEvents.Last().Time.ToString();
        }
        else
        {
            lastBackupPathValueLabel.Text = "-";
            lastBackupDateValueLabel.Text = uPhoto.TR.LibraryBackupView.never;
        }
        backupPathTextBox.Text = entry.BackupPath;
    }
}

internal sealed partial class MoveDatabaseDialog
{
    /// <summary>Names the folder that already holds a library.</summary>
    internal void SetExistingLibraryPath(string path)
    {
        warningLabel.Text = uPhoto.TR.frmMoveDatabaseWarning.Warning;
        questionLabel.Text = path;
    }
}

internal sealed partial class ProductInfoForm
{
    /// <summary>
    /// Sets the library-save problem: OK retries the save; Cancel skips it, or, when the program
    /// is closing, leaves the unsaved changes.
    /// </summary>
    internal void SetSaveProblem(string folder, bool exiting)
    {
        titleLabel.Text = uPhoto.TR.frmMoveDatabaseWarning.WarningSave;
        infoLabel.Text = folder;
        okButton.DialogResult = DialogResult.Retry;
        cancelButton.Text = exiting ? uPhoto.TR.frmMoveDatabaseWarning.WarningSaveLose : uPhoto.TR.frmMoveDatabaseWarning.WarningSaveSkip;
    }
}

internal static partial class CollectionFontCache
{
    /// <summary>Drops the folder covers read so far; the rebuilt tree reads them again.</summary>
    internal static void ResetFolderCovers()
    {
        _covers.ResetFolders();
    }

    /// <summary>
    /// Set up once the library is loaded: whenever the navigation tree is built again from the
    /// library, the folder covers read so far are dropped, to be read again for the new tree.
    /// </summary>
    internal static void WatchNavigationTree(Calretec.WinUI.LibraryNavigation.LibraryNavigationView view)
    {
        view.ViewModel.Changed += ResetFolderCovers;
    }
}

internal sealed partial class CoverCache
{
    internal void ResetFolders()
    {
        lock (_folderStateLock)
            _folderState = null;
    }
}
