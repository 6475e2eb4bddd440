using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Calretec.BusinessLogic;
using Calretec.Models;
using uCoreServices;
using uCoreServices.Interfaces;
using uCoreServices.TreeView;
using uPhoto;
using uPhoto.Controls;
using uStorage;
using uStorage.Command;
using uStorage.Data;
using uStorage.Data.Albums;
using static uStorage.DB;
using static uPhoto.TR;

// The helpers ActionHandlers' handlers call.
internal static partial class ActionHandlers
{
  internal static ApplicationModel GetApplicationModel() => ApplicationModel.CurrentModel;

  internal static DataContext GetDataContext() => DataContext.Instance;

  /// <summary>The photo an object stands for: a photo itself or the photo of a thumbnail.</summary>
  internal static PictureFile ToPictureFile(object obj) => obj as PictureFile ?? (obj as ThumbInfo)?.DBObject as PictureFile;

  /// <summary>
  /// The photos of thumbnails. With onlyPhotos the thumbnails that are photos count; without it an
  /// album, folder or event among them stands for the photos it holds.
  /// </summary>
  internal static List<PictureFile> ConvertToPictureFileList(IEnumerable<ThumbInfo> thumbs, bool onlyPhotos)
  {
    var result = new List<PictureFile>();
    foreach (ThumbInfo thumb in thumbs)
    {
      if (thumb?.DBObject is PictureFile picture)
        result.Add(picture);
      else if (!onlyPhotos && thumb?.DBObject is PictureFileParent parent)
      {
        using (new DBSessionRead(DBInstance))
          result.AddRange(DBInstance.Executor.Get_FilesOfParents(new[] { parent }));
      }
    }
    return result.Distinct().ToList();
  }

  internal static List<PictureFile> GetSelectedPictureFiles(IEnumerable<ThumbInfo> selection, bool onlyPhotos) => ConvertToPictureFileList(selection, onlyPhotos);

  /// <summary>Where a new album or folder goes: the folder being viewed, else the library's top folder.</summary>
  internal static Folder GetTargetFolder() => DataContext.Instance.CurrentState.SelectedObject as Folder ?? PictureGroupingHelpers.GetDefaultFolder();

  /// <summary>Sets or clears the flag of every selected photo.</summary>
  internal static void ExecuteFlag(bool tagged)
  {
    foreach (PictureFile picture in ConvertToPictureFileList(DataContext.Instance.Selection, true))
      DBInstance.ExecCommand(new PictureFile_SetTagged(picture, tagged));
  }

  /// <summary>Marks or unmarks the selected photos as favourites.</summary>
  internal static void ExecuteFavorite(bool favorite)
  {
    List<PictureFile> pictures = ConvertToPictureFileList(DataContext.Instance.Selection, true);
    if (pictures.Count > 0)
      DBInstance.ExecCommand(new PictureFile_SetFavoritedMultiple(pictures, favorite));
  }

  /// <summary>
  /// Runs the action registered under key (_parametrizedActions); a key without one is an address
  /// of the product's web site and is opened in the browser.
  /// </summary>
  internal static void ParametrizedAction(string key)
  {
    if (_parametrizedActions != null && _parametrizedActions.TryGetValue(key, out ActionHandlers.ActionDelegate action))
    {
      action();
      return;
    }
    Calretec.Platform.Process.StartShell(key);
  }

  /// <summary>
  /// A new album in the target folder, named in the album dialog. With fromSelection it receives
  /// the selected photos, moved out of their albums when move is set, else added.
  /// </summary>
  internal static void Action_NewAlbum(bool fromSelection, bool move)
  {
    List<PictureFile> pictures = fromSelection ? ConvertToPictureFileList(DataContext.Instance.Selection, true) : new List<PictureFile>();
    Folder folder = GetTargetFolder();
    Album album = DBInstance.ExecCommand<Album>(new Album_CreateNewInFolder(folder, General.untitled_album));
    uPhoto.frmNewItem dialog = new uPhoto.frmNewItem();
    dialog.Init_Album(album);
    if (dialog.ShowDialog() != DialogResult.OK)
      return;
    dialog.Finit();
    if (pictures.Count > 0)
    {
      if (move)
      {
        Dictionary<int, List<PictureFile>> parentsMap;
        using (new DBSessionRead(DBInstance))
          parentsMap = DBInstance.Executor.PictureFileParent_BulkGetParentsMap(pictures.Cast<IThumbObject>().ToList(), out List<PictureFile> _);
        foreach (KeyValuePair<int, List<PictureFile>> pair in parentsMap)
        {
          PictureFileParent parent = DBInstance.Executor.Obj<PictureFileParent>(pair.Key);
          if (parent.ObjID != album.ObjID)
            DBInstance.ExecCommand(new PictureFileParent_MovePictureFiles(album, pair.Value, parent));
        }
      }
      else
        DBInstance.ExecCommand(new PictureFileParent_AddPictureFiles(album, pictures));
    }
    GetApplicationModel().LibraryNavigationModel.ExpandNode(folder);
    GetApplicationModel().LibraryNavigationModel.Refresh();
    GetApplicationModel().LibraryNavigationModel.Set_NewElement(album);
    AlbumSourceRegistry.Navigate(new uState(album));
    AnalyticsService.Instance?.AddNewItem("New Album");
  }

  /// <summary>Merges the selected events into the first of them, which is then shown.</summary>
  internal static void Action_MergeEvents(List<IThumbObject> items)
  {
    List<Event> events = items.OfType<Event>().ToList();
    if (events.Count < 2)
      return;
    DBInstance.ExecCommand(new Event_Merge(events[0], events.Skip(1).ToList()));
    GetApplicationModel().LibraryNavigationModel.Refresh();
    AlbumSourceRegistry.Navigate(new uState(events[0]));
  }

  /// <summary>Merges the selected albums into the first of them, which is then shown.</summary>
  internal static void Action_MergeAlbum(List<IThumbObject> items)
  {
    List<Album> albums = items.OfType<Album>().ToList();
    if (albums.Count < 2)
      return;
    DBInstance.ExecCommand(new Album_Merge(albums[0], albums.Skip(1).ToList()));
    GetApplicationModel().LibraryNavigationModel.Refresh();
    AlbumSourceRegistry.Navigate(new uState(albums[0]));
  }

  /// <summary>The library's add button: a new album.</summary>
  internal static void CreateLibraryItem() => Action_NewAlbum(false, false);

  /// <summary>
  /// Changes the capture time of the photos in the background (Job_AdjustDateTime): relative, by
  /// time; absolute, to the date time stands for (time since DateTime.MinValue). With setTimeZone
  /// the time zone offset is added. With setOriginalFileDate the files' own dates change too.
  /// </summary>
  internal static void Apply_AdjustDateAndTime(bool absolute, TimeSpan time, TimeSpan timeZoneOffset, bool setTimeZone, List<PictureFile> files, bool setOriginalFileDate)
  {
    var job = new uPhoto.Jobs.Job_AdjustDateTime
    {
      DoShift = !absolute,
      bWriteToFile = setOriginalFileDate
    };
    TimeSpan zone = setTimeZone ? timeZoneOffset : TimeSpan.Zero;
    if (absolute)
      job.dtAllFilesDateTime = DateTime.MinValue + time + zone;
    else
      job.iShiftTime = time + zone;
    job.AddFiles(files);
    uCoreServices.Jobs.JobManager.Instance.Start(job);
  }

  /// <summary>The photos join the event (leaving the events they were in) and lose their flag.</summary>
  internal static void Apply_KeywordsForAddToEvent(List<PictureFile> pictures, Event parentEvent)
  {
    if (parentEvent == null || pictures.Count == 0)
      return;
    DBInstance.ExecCommand(new Event_MovePhotosInto(parentEvent, pictures));
    GetApplicationModel()?.LibraryNavigationModel?.Refresh();
  }

  /// <summary>After the troubleshooting window closed (a renderer may have changed), the thumbnails are drawn again.</summary>
  internal static void OnTroubleshootingClosed(object sender, EventArgs e)
  {
    Messages.Instance.Publish(new ThumbnailsViewRefresh());
  }

  /// <summary>
  /// The troubleshooting window's "write to diagnostic log" switch (the sender is its check box);
  /// the log is switched on before the "on" line and off after the "off" line, as frmTroubleshooting does.
  /// </summary>
  internal static void OnTroubleshootingWriteLog(object sender, EventArgs e)
  {
    if ((sender as CheckBox)?.Checked == true)
    {
      Calretec.UI.Jobs.Job_Diagnostic.DiagnosticOn = true;
      Calretec.UI.Jobs.Job_Diagnostic.Log("Diagnostic log is on");
    }
    else
    {
      Calretec.UI.Jobs.Job_Diagnostic.Log("Diagnostic log is off");
      Calretec.UI.Jobs.Job_Diagnostic.DiagnosticOn = false;
    }
  }

  /// <summary>The troubleshooting window's "remove faces": after a confirmation every face leaves the library, as frmTroubleshooting does.</summary>
  internal static void OnTroubleshootingRemoveFaces(object sender, EventArgs e)
  {
    if (MessageBox.Show(uPhoto.TR.frmTroubleshooting.You_are_about_to_remove, string.Empty, MessageBoxButtons.YesNo) != DialogResult.Yes)
      return;
    DBInstance.ExecCommand(new Face_RemoveAllFaces());
    MessageBox.Show(uPhoto.TR.frmTroubleshooting.Faces_are_removed);
  }

  /// <summary>Opens a smart album in the album dialog; after OK the library and the album's view are shown again.</summary>
  internal static void EditSmartAlbum(SmartAlbum smartAlbum)
  {
    if (smartAlbum == null)
      return;
    uPhoto.frmNewItem dialog = new uPhoto.frmNewItem();
    dialog.Init_SmartAlbum(smartAlbum);
    if (dialog.ShowDialog() != DialogResult.OK)
      return;
    dialog.Finit();
    GetApplicationModel().LibraryNavigationModel.Refresh();
    AlbumSourceRegistry.Navigate(new uState(smartAlbum));
  }

  /// <summary>Opens a live album in the album dialog; after OK the library and the album's view are shown again.</summary>
  internal static void EditLiveAlbum(LiveAlbum liveAlbum)
  {
    if (liveAlbum == null)
      return;
    uPhoto.frmNewItem dialog = new uPhoto.frmNewItem();
    dialog.Init_LiveAlbum(liveAlbum);
    if (dialog.ShowDialog() != DialogResult.OK)
      return;
    dialog.Finit();
    GetApplicationModel().LibraryNavigationModel.Refresh();
    AlbumSourceRegistry.Navigate(new uState(liveAlbum));
  }

  /// <summary>Shows the EXIF properties of a photo's file.</summary>
  internal static void AssignShowESAProperties(IThumbObject obj)
  {
    if (!(obj is PictureFile picture))
      return;
    string path = DBInstance.Executor.Pic_FullFilePath(picture);
    Calretec.UI.frmExifViewer viewer = new Calretec.UI.frmExifViewer();
    viewer.Init(path, new GraphicProcessor.Exif.ExifTagCollection(path));
    viewer.Show();
  }

  /// <summary>Asks whether a failed step is tried again: Retry or Cancel.</summary>
  internal static DialogResult ShowRetryException(Exception e)
  {
    return MessageBox.Show(e.Message, BasicConstant.ProductName, MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning);
  }

  /// <summary>
  /// Deletes the selected people after the user agrees; true when they were deleted, so their
  /// thumbnails leave the view.
  /// </summary>
  internal static bool Action_DeletePersonFrom(List<IThumbObject> selection)
  {
    List<Person> persons = selection.OfType<Person>().ToList();
    if (persons.Count == 0)
      return false;
    if (MessageBox.Show(Faces.Delete_Person, BasicConstant.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
      return false;
    foreach (Person person in persons)
      DBInstance.ExecCommand(new Face_DeletePerson(person));
    return true;
  }
}

/// <summary>Deleting photos for good, files and all (the handlers' "delete from disk").</summary>
internal static class PictureClosuresDisk
{
  extension(PictureClosures)
  {
    /// <summary>
    /// Takes the photos out of the library and deletes their files from the disk; with ask only
    /// after the user agrees. They pass through the trash, so the trash's own deletion does it.
    /// </summary>
    public static void DeletePhotosFromDisk(List<IThumbObject> items, bool ask)
    {
      List<PictureFile> pictures = items.OfType<PictureFile>().ToList();
      if (pictures.Count == 0)
        return;
      if (ask && MessageBox.Show(frmMain.Confirm_File_Delete, BasicConstant.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
        return;
      DBInstance.ExecCommand(new DbPhysical_MoveToTrashMultipleFiles(pictures, null));
      HashSet<int> ids = new HashSet<int>(pictures.Select(p => p.ObjID));
      List<TrashObject> entries;
      using (new DBSessionRead(DBInstance))
        entries = DBInstance.Executor.Trash_GetAllTrashObjects().Where(t => ids.Contains(t.DeletedObjectID)).ToList();
      DBInstance.ExecCommand<int>(new Trash_DeleteForever(entries, true));
      Messages.Instance.Publish(new RemoveThumbnails(pictures.Cast<IThumbObject>().ToList()));
      ApplicationModel.CurrentModel?.LibraryNavigationModel?.Refresh();
    }
  }
}

/// <summary>The shell's photo printing wizard, reached as a drop target (CLSID_PrintPhotosDropTarget).</summary>
[System.Runtime.InteropServices.ComImport]
[System.Runtime.InteropServices.Guid("60fd46de-f830-4894-a628-6fa81bc0190d")]
internal class PhotoWizardDropTarget
{
}

/// <summary>The settings' choice of the folder where the program stores the photos it makes (LocalPhotoStorePath).</summary>
internal sealed class WpfDialog
{
  /// <summary>Asks for the folder under the given description; the chosen one is stored and returned, null when cancelled.</summary>
  internal string SelecteTargetFolder<TWindow>(string description)
  {
    using (FolderBrowserDialog dialog = new FolderBrowserDialog())
    {
      dialog.Description = description;
      dialog.SelectedPath = uCoreServices.Settings.ProjectSettings.DB.LocalPhotoStorePath ?? string.Empty;
      if (dialog.ShowDialog() != DialogResult.OK)
        return null;
      uCoreServices.Settings.ProjectSettings.DB.LocalPhotoStorePath = dialog.SelectedPath;
      return dialog.SelectedPath;
    }
  }
}

/// <summary>The account connectors of the settings' Accounts page, in its order.</summary>
internal static class AccountConnectorFactory
{
  internal static IReadOnlyList<Calretec.WinUI.SettingsUI.IAccountConnector> CreateAccountConnectors(Action<Action> runOnUI)
  {
    return new Calretec.WinUI.SettingsUI.IAccountConnector[]
    {
      new FlickrAccountProvider(),
      new GooglePhotosAccount(),
      new GmailAccountSettings(),
      new SmugMugAccount()
    };
  }
}

/// <summary>Font names of the menus ActionHandlers builds (Segoe UI, as the rest of the program).</summary>
internal static partial class FontNames
{
  internal static string Controls_TextBox => FontFamilies.SegoeUI;

  internal static string Tree_Node => FontFamilies.SegoeUI;
}

internal sealed partial class TroubleshootingForm
{
  /// <summary>What runs once the window has closed.</summary>
  internal void SetCloseAction(EventHandler onClosed)
  {
    FormClosed += (sender, e) => onClosed(sender, e);
  }
}

internal sealed partial class ShellActions
{
  /// <summary>Puts the trash entries (the trash screen's thumbnails) back where they were before they went to the trash.</summary>
  internal void RestoreFromTrash(List<IThumbObject> items)
  {
    DBInstance.ExecCommand(new Trash_Restore(items.OfType<TrashObject>().ToList()));
    Messages.Instance.Publish(new RemoveThumbnails(items.ToList()));
    AppModel.LibraryNavigationModel.Refresh();
  }

  /// <summary>Deletes the items in the trash for good.</summary>
  internal void RemoveFromTrash(List<IThumbObject> items)
  {
    Action_DeleteObjectsReal(items);
  }

  /// <summary>Moves the items to the trash (the trash's own items are deleted for real).</summary>
  internal void MoveToTrash(List<IThumbObject> items)
  {
    _ = Action_HideRemoveObjects(items, true);
  }
}

namespace uPhoto.Controls
{
  public partial class ThumbViewGL
  {
    /// <summary>The thumbnails the view shows.</summary>
    public IEnumerable<ThumbInfo> GetOpenThumbList() => ViewModel?.Thumbs;

    /// <summary>
    /// After an event split: the selected thumbnails of the list taken before the split leave their
    /// group for the new event's group.
    /// </summary>
    public void ApplyEventSplitToCalendarHierarchy(List<ThumbInfo> list, IThumbObject splitEvent)
    {
      List<ThumbInfo> moved = list.Where(t => ViewModel.Selection.Contains(t)).ToList();
      if (moved.Count > 0)
        ExtractToNewGroup(moved, splitEvent);
    }

    /// <summary>The thumbnails' images are read again (a cover changed).</summary>
    public void RefreshAllDictionaryValues() => RefreshThumbnails(true);
  }
}
