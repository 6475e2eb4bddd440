/*
 * Menu actions that bring photos into the library. Action_ImportToLibrary moves the tree selection
 * to the import browser and navigates there. The two database actions check that their source
 * exists, then hand a job to StartImport. Action_ImportFromCalretec opens its database on a worker
 * thread, reports through Sentry and starts a job only for a non-null database that has files.
 * ImportCallbacks uses the static isPhoneFixDialogOpen flag so only one phone fix dialog shows at
 * a time.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Calretec.BusinessLogic;
using Calretec.BusinessLogic.Import;
using Calretec.WinUI.Dialogs;
using Sentry;
using uCoreServices;
using uCoreServices.Logger;
using uPhoto;

internal sealed partial class ImportActions
{
  private static bool isPhoneFixDialogOpen;
  internal static ImportBrowserView importBrowser;

  internal static void Action_ImportToLibrary()
  {
    GetMainForm().treeView.Selection_SetByNode(GetMainForm().treeNodes.lib_ImportBrowser);
    GetMainForm().treeView.Refresh();
    AlbumSourceRegistry.Navigate(new uState(GetMainForm().currentView));
  }

  /// <summary>
  /// A missing source ends the action after an information message, and no job is created.
  /// </summary>
  internal static void Action_ImportFromPicasa()
  {
    if (!PicasaDatabase.Exists())
    {
      MessageBox.Show(TR.Import.Picasa_is_not_found, BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
      return;
    }
    StartImport(new Job_PicasaImport(ImportInteraction.Instance, true));
  }

  internal static void Action_ImportFromWlpg()
  {
    if (!WlpgDatabase.Exists())
    {
      MessageBox.Show(TR.Import.Wlpg_is_not_found, BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
      return;
    }
    StartImport(new Job_WlpgImport(ImportInteraction.Instance, true));
  }

  /// <summary>
  /// The steps run in order: describe and log the library, open the database, then check for an
  /// exception, a null database and an empty file list, each ending with its own message box.
  /// </summary>
  internal static async void Action_ImportFromCalretec()
  {
    PhototecaImportContext context = new PhototecaImportContext();
    context.libraryInfo = PhototecaDatabase.Describe();
    Logger.Append(StringLookup.Get(1614648712) + context.libraryInfo?.ToString());
    try
    {
      // Task.Run keeps the open off the calling thread, and the await resumes on the captured
      // context, where the later message boxes run.
      context.database = await Task.Run<PhototecaDatabase>(ImportCallbacks.Instance.OpenDatabase);
    }
    catch (Exception ex)
    {
      Logger.Append(StringLookup.Get(1614648744) + ex);
      SentrySdk.CaptureException(ex, context.ConfigureErrorScope);
      MessageBox.Show(TR.Import.Calretec_cannot_be_read, BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
      return;
    }
    // This runs before the null check, so the info event is recorded even when no database was
    // found.
    SentrySdk.CaptureMessage(StringLookup.Get(1614647889), context.ConfigureImportScope, SentryLevel.Info);
    if (context.database == null)
    {
      MessageBox.Show(TR.Import.Calretec_is_not_found, BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
      return;
    }
    if (context.database.Files.Count == 0)
    {
      Logger.Append(StringLookup.Get(1614647922));
      MessageBox.Show(TR.Import.There_are_no_images_found, BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
      return;
    }
    StartImport(new Job_PhototecaImport(ImportInteraction.Instance, context.database, true));
  }

  [Serializable]
  private sealed partial class ImportCallbacks
  {
    public static readonly ImportActions.ImportCallbacks Instance = new ImportActions.ImportCallbacks();
    public static Action closeAction;
    public static Action resetAction;
    public static Action refreshAction;
    public static Action<Settings_Tracking_Folder> folderAction;
    public static Func<PhototecaDatabase> databaseFactory;
    public static Func<DriveInfo, bool> driveFilter;

    internal async void ShowPhoneFixDialog()
    {
      // Checking and then setting the flag makes repeat calls return while a dialog is open. The
      // finally block clears the flag even when ShowAsync throws.
      if (isPhoneFixDialogOpen)
        return;
      isPhoneFixDialogOpen = true;
      try
      {
        await new IPhoneFixDialog().ShowAsync(GetMainForm().xamlRoot, GetMainForm().MainShell.ActualTheme);
      }
      finally
      {
        isPhoneFixDialogOpen = false;
      }
    }
  }

  private sealed partial class PhototecaImportContext
  {
    public PhototecaLibraryInfo libraryInfo;
    public PhototecaDatabase database;
  }

  private delegate DialogResult DialogResultDelegate();

  private sealed class ImportPathHolder
  {
    public string path;
  }

  private static class ImportEventHolder
  {
    public static EventHandler loadedHandler;
    public static EventHandler closedHandler;
  }

  private sealed class MessageBoxArgs
  {
    public string message;
    public MessageBoxIcon icon;
  }
}
