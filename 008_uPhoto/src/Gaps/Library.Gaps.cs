using System;
using System.Windows.Forms;
using Sentry;
using uStorage;
using uCoreServices;

// The helpers Calretec.UI.Controller.Library calls that the first commit does not hold, written
// from their call sites and the dialogs' own controls.

namespace uPhoto
{
    public partial class TR
    {
        public partial class frmMain
        {
            /// <summary>File pattern of the folder covers saved under the thumbnails folder.</summary>
            public static string _cover_l_ => TR.Translate("frmMain._cover_l_", "*_cover_l_*");

            public static string Deleting_Cover => TR.Translate("frmMain.Deleting_Cover", "Deleting covers");

            public static string _done => TR.Translate("frmMain._done", "Done");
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

internal sealed partial class SourcePair
{
    /// <summary>
    /// Shows the library backup dialog for the given settings; backup and restore run through the
    /// library's own backup and restore commands with the entry's path.
    /// </summary>
    internal void dkm(LibraryBackupDialog backupDialog, BackupEntry backupEntry)
    {
        dialog = backupDialog;
        entry = backupEntry;
        dialog.ShowDialog();
    }
}

internal sealed partial class MoveDatabaseDialog
{
    /// <summary>Names the folder that already holds a library.</summary>
    internal void acn(string path)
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
    internal void foc(string folder, bool exiting)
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
    internal static void fro()
    {
        _covers.ResetFolders();
    }

    /// <summary>
    /// Set up once the library is loaded: whenever the navigation tree is built again from the
    /// library, the folder covers read so far are dropped, to be read again for the new tree.
    /// </summary>
    internal static void frk(Calretec.WinUI.LibraryNavigation.LibraryNavigationView view)
    {
        view.ViewModel.Changed += fro;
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
