using System;
using System.Collections.Generic;
using System.Diagnostics;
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

// The helpers ActionHandlers' handlers call that the first commit does not hold, written from
// their callers.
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
    try
    {
      Process.Start(new ProcessStartInfo(key) { UseShellExecute = true });
    }
    catch (Exception ex)
    {
      uCoreServices.Logger.Logger.Append(ex.ToString());
    }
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
    AlbumCreateDialog dialog = new AlbumCreateDialog();
    dialog.SetFolder(album);
    if (dialog.ShowDialog() != DialogResult.OK)
      return;
    dialog.RefreshValuesInTemNode();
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
}
