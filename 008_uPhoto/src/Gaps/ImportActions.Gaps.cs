using System;
using System.IO;
using Calretec.BusinessLogic;
using Calretec.Models;
using uCoreServices.Jobs;
using uCoreServices.Logger;
using uCoreServices.TreeView;

// The members ImportActions' handlers call that the first commit does not hold, written from
// their callers.
internal sealed partial class ImportActions
{
  /// <summary>The main window's parts the import handlers use: the tree, its nodes, the import screen.</summary>
  private sealed class MainForm
  {
    private readonly ApplicationModel model;

    public MainForm(ApplicationModel model) => this.model = model;

    public ILibraryNavigation treeView => model.LibraryNavigationModel;

    public Calretec.Models.PersistentNodes treeNodes => model.NodeStore;

    /// <summary>The import browser's node, the screen the import starts from.</summary>
    public object currentView => model.ImportBrowserNode;

    public Microsoft.UI.Xaml.XamlRoot xamlRoot => model.MainShell?.XamlRoot;

    public Calretec.WinUI.MainShell MainShell => model.MainShell;
  }

  private static MainForm GetMainForm() => new MainForm(ApplicationModel.CurrentModel);

  /// <summary>Starts an import job (its own checks, the import cap among them, stay in it).</summary>
  private static void StartImport(Job job)
  {
    JobManager.Instance.Start(job);
  }

  /// <summary>
  /// Makes path the folder photos from removable drives are copied into, when it exists and can be
  /// written; false leaves the old one.
  /// </summary>
  internal static bool SetLocalPhotoStore(string path)
  {
    try
    {
      if (!Directory.Exists(path))
        return false;
      string probe = Path.Combine(path, Guid.NewGuid().ToString("N") + ".tmp");
      File.WriteAllBytes(probe, Array.Empty<byte>());
      File.Delete(probe);
    }
    catch (Exception ex)
    {
      Logger.Append(ex.ToString());
      return false;
    }
    uCoreServices.Settings.ProjectSettings.DB.LocalPhotoStorePath = path;
    uStorage.AppSettings.AppSetting.Save();
    return true;
  }
}
