using System;
using System.IO;
using Calretec.BusinessLogic;
using Calretec.Models;
using uCoreServices;
using uCoreServices.Jobs;
using uCoreServices.Logger;
using uCoreServices.TreeView;

// Members ImportActions' handlers call.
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

internal sealed partial class ImportActions
{
  /// <summary>
  /// Asked before an import starts (ImportInteraction): it goes ahead when there is something to
  /// import; how much may be imported the job itself decides.
  /// </summary>
  internal static bool ConfirmStart(Calretec.BusinessLogic.Import.Job_Import job, System.Collections.Generic.List<uCoreServices.FAL.FileInfoExt> files, string destination)
  {
    return files != null && files.Count > 0;
  }

  /// <summary>After an import the tree is redrawn and the last import is shown.</summary>
  internal static void Finished(Calretec.BusinessLogic.Import.Job_Import job)
  {
    ApplicationModel model = ApplicationModel.CurrentModel;
    if (model == null || model.IsClosed || ApplicationModel.DispatcherQueue == null)
      return;
    model.RunOnUiThread(() =>
    {
      model.LibraryNavigationModel?.Refresh();
      if (model.LastImportNode != null)
        AlbumSourceRegistry.Navigate(new uState(model.LastImportNode));
    });
  }
}

internal sealed partial class ImportActions
{
  private sealed partial class ImportCallbacks
  {
    /// <summary>Opens the other catalogue's library where it was found (PhototecaDatabase.Load).</summary>
    internal Calretec.BusinessLogic.PhototecaDatabase OpenDatabase() => databaseFactory != null ? databaseFactory() : Calretec.BusinessLogic.PhototecaDatabase.Load();
  }

  private sealed partial class PhototecaImportContext
  {
    /// <summary>The error report of a library that could not be read names that library.</summary>
    internal void ConfigureErrorScope(Sentry.Scope scope)
    {
      scope.SetTag("import", "phototeca");
      scope.SetExtra("library", libraryInfo?.ToString());
    }

    /// <summary>The report of a started import names the library and how many files it holds.</summary>
    internal void ConfigureImportScope(Sentry.Scope scope)
    {
      scope.SetTag("import", "phototeca");
      scope.SetExtra("library", libraryInfo?.ToString());
      scope.SetExtra("files", database?.Files.Count);
    }
  }
}
