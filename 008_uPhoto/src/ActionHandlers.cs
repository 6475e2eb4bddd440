/*
 * Turns menu, toolbar and context-menu commands into changes to the photo library and its views.
 * Most handlers read the shared DataContext.Instance state (Selection, Thumbnails,
 * CurrentState.SelectedObject). They write through DBInstance.ExecCommand with command objects, or
 * read through DBInstance.Executor, often inside a DBSessionRead scope. The UI then catches up by
 * refreshing the LibraryNavigationModel tree, navigating through AlbumSourceRegistry, or
 * publishing messages such as ThumbnailsViewRefresh and ThumbnailsSetSelection. Many handlers show
 * a modal dialog first and leave everything unchanged unless it returns DialogResult.OK.
 */
using GraphicProcessor;
using Calretec.BusinessLogic;
using Calretec.Models;
using Calretec.Platform.Shell;
using Calretec.Platform.Win;
using Calretec.WinUI;
using Calretec.WinUI.SettingsUI;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using uCoreServices;
using uCoreServices.FAL;
using uCoreServices.Interfaces;
using uCoreServices.Jobs;
using uCoreServices.TreeView;
using uPhoto;
using uPhoto.Controls;
using static uPhoto.TR;
using uStorage;
using uStorage.Command;
using uStorage.Data;
using uStorage.Data.Albums;
using uStorage.ViewModel;
using static uCoreServices.Settings;
using static uStorage.DB;
using AccountType = uPhoto.Settings.AccountType;
using SettingTypeEnum = uPhoto.Settings.SettingTypeEnum;
#nullable disable

internal static partial class ActionHandlers
{
  /// <summary>
  /// Keyed by string; each value is an ActionDelegate, the parameterless void delegate type
  /// declared at the end of the class.
  /// </summary>
  private static Dictionary<string, ActionHandlers.ActionDelegate> _parametrizedActions;

  internal static void Action_Void()
  {
  }

  internal static void Action_CheckForUpdates()
  {
  }

  /// <summary>
  /// Opens ServerConnectionForm with Show rather than ShowDialog, so the call returns at once and
  /// the form runs modelessly beside the main window.
  /// </summary>
  internal static void Action_BibaDebug1() => new ServerConnectionForm().Show();

  internal static void Action_BibaDebug2()
  {
    // Converts the selected thumbnails to their thumb objects and casts each one to PictureFile
    // with as, so a non-picture entry becomes a null element. The whole list is queued on the
    // current model's FaceDetector in one Enqueue call.
    ApplicationModel.CurrentModel.FaceDetector.Enqueue(ThumbInfo.ConvertList((IEnumerable<ThumbInfo>) DataContext.Instance.Selection).Select<IThumbObject, PictureFile>((Func<IThumbObject, PictureFile>) (x => x as PictureFile)).ToList<PictureFile>());
  }

  internal static void Action_OpenInExplorer(IThumbObject dbo = null)
  {
    // The target falls back in a fixed order when no object is passed in: the first selected
    // thumbnail, then the current frame, then the first thumbnail in the view. If none of these
    // exists, obj stays null.
    object obj = (object) dbo;
    if (obj == null)
    {
      if (DataContext.Instance.Selection.Count > 0)
        obj = DataContext.Instance.Selection[0].DBObject;
      else if (DataContext.Instance.CurrentFrame != null)
        obj = DataContext.Instance.CurrentFrame.DBObject;
      else if (DataContext.Instance.Thumbnails.Count > 0)
        obj = (object) DataContext.Instance.Thumbnails[0].DBObject;
    }
    // ToPictureFile turns whichever object was picked into a PictureFile. A null result ends the
    // handler silently, without showing a message.
    PictureFile pictureFile = ActionHandlers.ToPictureFile(obj);
    if (pictureFile == null)
      return;
    // The file's stream is checked before Explorer is asked to open it, so a file missing from
    // disk produces an informational message naming its full path instead of a shell call on a
    // missing path.
    if (!DBInstance.Executor.Pic_TestPictureStreamExists(pictureFile, false))
    {
      int num = (int) MessageBox.Show(string.Format(frmMain.File_0_is_not_found_on_disk, (object) DBInstance.Executor.Pic_FullFilePath(pictureFile)), BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }
    else
      FileUtilite.OpenInExplorer(DBInstance.Executor.Pic_FullFilePath(pictureFile));
  }

  internal static void Action_ScanForChanges()
  {
    FileChangeScanJob job = new FileChangeScanJob();
    // The job covers every thumbnail in the current view that is not marked deleted, not just the
    // selection. Each DBObject is cast with as, so an entry that is not a PictureFile is added as
    // null.
    job.Items = (DataContext.Instance.Thumbnails.Where<ThumbInfo>((Func<ThumbInfo, bool>) (x => x.NotDeleted)).Select<ThumbInfo, PictureFile>((Func<ThumbInfo, PictureFile>) (x => x.DBObject as PictureFile)).ToList<PictureFile>());
    JobManager.Instance.Start((Job) job);
  }

  internal static void Action_Menu_EventTitles()
  {
    // Flips the project-wide EventTitle flag, then lets Menu_ProcessViewChange apply the new view
    // setting in the same step.
    uCoreServices.Settings.ProjectSettings.ViewAndSorting.EventTitle = !uCoreServices.Settings.ProjectSettings.ViewAndSorting.EventTitle;
    ViewChangeHandler.Menu_ProcessViewChange();
  }

  internal static void Action_Menu_Ascending()
  {
    // The direction and sort handlers each change one field of the current state's filter and then
    // call Menu_ProcessViewChange. The filter change and the view update always happen together,
    // so the two calls should stay paired.
    DataContext.Instance.CurrentState.GetFilter().Ascending = true;
    ViewChangeHandler.Menu_ProcessViewChange();
  }

  internal static void Action_Menu_Descending()
  {
    DataContext.Instance.CurrentState.GetFilter().Ascending = false;
    ViewChangeHandler.Menu_ProcessViewChange();
  }

  internal static void Action_Menu_SortByDate()
  {
    // Only the sort key changes here; the Ascending flag set by the direction handlers above is
    // kept as it was.
    DataContext.Instance.CurrentState.GetFilter().Sort = SortKind.Date;
    ViewChangeHandler.Menu_ProcessViewChange();
  }

  internal static void Action_Menu_SortByKeywords()
  {
    DataContext.Instance.CurrentState.GetFilter().Sort = SortKind.Keywords;
    ViewChangeHandler.Menu_ProcessViewChange();
  }

  internal static void Action_Menu_SortByTitle()
  {
    DataContext.Instance.CurrentState.GetFilter().Sort = SortKind.Title;
    ViewChangeHandler.Menu_ProcessViewChange();
  }

  internal static void Action_Menu_SortByCamera()
  {
    DataContext.Instance.CurrentState.GetFilter().Sort = SortKind.Camera;
    ViewChangeHandler.Menu_ProcessViewChange();
  }

  internal static void Action_Menu_SortByRating()
  {
    DataContext.Instance.CurrentState.GetFilter().Sort = SortKind.Ratings;
    ViewChangeHandler.Menu_ProcessViewChange();
  }

  internal static void Action_Menu_SortByFileSize()
  {
    DataContext.Instance.CurrentState.GetFilter().Sort = SortKind.FileSize;
    ViewChangeHandler.Menu_ProcessViewChange();
  }

  /// <summary>
  /// Delegates to the two-flag overload with both flags false. The move and from-selection variants
  /// below pass (true, true) and (true, false).
  /// </summary>
  internal static void Action_NewAlbum() => ActionHandlers.Action_NewAlbum(false, false);

  internal static void Action_MovePhotosToNewAlbum()
  {
    ActionHandlers.Action_NewAlbum(true, true);
    // Only the move variant refreshes the library tree afterwards, because it changes the albums
    // the photos belong to.
    ActionHandlers.GetApplicationModel().LibraryNavigationModel.Refresh();
  }

  internal static void Action_NewAlbumFromSelection()
  {
    ActionHandlers.Action_NewAlbum(true, false);
  }

  internal static void Action_NewFolder()
  {
    // The dialog edits a freshly created folder object named with the untitled-folder text. After
    // OK, only that object's Name is used, to create the real folder inside the target folder.
    uPhoto.frmNewItem dialog = new uPhoto.frmNewItem();
    Folder newFolder = DBInstance.ExecCommand<Folder>((CommandWithReturnValue<Folder>) new Folder_CreateNew(General.untitled_folder));
    dialog.Init_Folder(newFolder);
    // Cancelling returns before Finit, so none of the tree or database steps below run.
    if (dialog.ShowDialog() != DialogResult.OK)
      return;
    dialog.Finit();
    Folder folder = ActionHandlers.GetTargetFolder();
    // The target folder is expanded before the refresh, so the new child is visible when
    // Set_NewElement marks it in the tree.
    ActionHandlers.GetApplicationModel().LibraryNavigationModel.ExpandNode((ITreeNode) folder);
    // Despite its name, parentFolder holds the folder just created inside folder, and that child
    // is what Set_NewElement highlights.
    Folder parentFolder = DBInstance.ExecCommand<Folder>((CommandWithReturnValue<Folder>) new Folder_CreateNewInFolder(folder, newFolder.Name));
    ActionHandlers.GetApplicationModel().LibraryNavigationModel.Refresh();
    ActionHandlers.GetApplicationModel().LibraryNavigationModel.Set_NewElement((ITreeNode) parentFolder);
    // If the target folder is the one currently shown, its contents are reloaded so the new
    // subfolder appears among the thumbnails.
    if ((object) folder == DataContext.Instance.CurrentState.SelectedObject)
      ViewChangeHandler.HandleFolderSelection(false);
    AnalyticsService.Instance.AddNewItem("New Folder");
  }

  internal static void Action_Close()
  {
    ActionHandlers.GetApplicationModel().MainViewModel.Window.Close();
  }

  internal static void Action_ManageBackups()
  {
  }

  internal static void Action_PrintImage()
  {
    // Builds a file-drop DataObject holding the full disk path of every selected picture. It is
    // then handed to a PhotoWizardDropTarget as if the files had been dragged onto it with the
    // left mouse button.
    DataObject data = new DataObject();
    List<string> paths = DataContext.Instance.Selection.Select<ThumbInfo, string>((Func<ThumbInfo, string>) (x => DBInstance.Executor.Pic_FullFilePath(x.DBObject as PictureFile))).ToList<string>();
    StringCollection sc = new StringCollection();
    sc.AddRange(paths.ToArray());
    data.SetFileDropList(sc);
    // A default POINT is used as the drop position, so the simulated drop happens at coordinates
    // (0, 0).
    ShellAPI.POINT pt = new ShellAPI.POINT();
    // Move, Copy and Link are all offered, so the drop target can pick whichever effect it
    // accepts. The ref parameter lets it report that choice back.
    DragDropEffects effect = DragDropEffects.Move | DragDropEffects.Copy | DragDropEffects.Link;
    Calretec.Platform.Shell.IDropTarget dropTarget = (Calretec.Platform.Shell.IDropTarget) new PhotoWizardDropTarget();
    // The drop target takes a raw COM interface pointer, so the managed DataObject is exposed
    // through its System.Runtime.InteropServices.ComTypes.IDataObject interface first.
    IntPtr comInterface = Marshal.GetComInterfaceForObject((object) data, typeof (System.Runtime.InteropServices.ComTypes.IDataObject));
    // DragEnter comes before DragDrop, matching the sequence a real drag produces; the same
    // pointer, key state and point are passed to both calls.
    dropTarget.DragEnter(comInterface, ShellAPI.MK.MK_LBUTTON, pt, ref effect);
    dropTarget.DragDrop(comInterface, ShellAPI.MK.MK_LBUTTON, pt, ref effect);
  }

  internal static void Action_NewSmartAlbum()
  {
    uPhoto.frmNewItem dialog = new uPhoto.frmNewItem();
    // A default smart album is created in the database before the dialog opens, so the dialog
    // edits a real object.
    SmartAlbum newAlbum = DBInstance.ExecCommand<SmartAlbum>((CommandWithReturnValue<SmartAlbum>) new SmartAlbum_CreateDefault(General.untitled_album));
    dialog.Init_SmartAlbum(newAlbum);
    if (dialog.ShowDialog() != DialogResult.OK)
      return;
    dialog.Finit();
    Folder destinattionFolder = ActionHandlers.GetTargetFolder();
    ActionHandlers.GetApplicationModel().LibraryNavigationModel.ExpandNode((ITreeNode) destinattionFolder);
    // After OK, the album is placed into the target folder, the tree is refreshed, and the view
    // navigates to the new album so its matching photos show at once.
    DBInstance.ExecCommand((BaseCommand) new AlbumBase_MoveToFolder(destinattionFolder, (AlbumBase) newAlbum));
    ActionHandlers.GetApplicationModel().LibraryNavigationModel.Refresh();
    AlbumSourceRegistry.Navigate(new uState((object) newAlbum));
    AnalyticsService.Instance.AddNewItem("New Smart Album");
  }

  internal static void Action_EditSmartAlbum()
  {
    // The first selected thumbnail is cast with as, so a selection that is not a SmartAlbum passes
    // null to EditSmartAlbum. The live-album handler below follows the same pattern.
    SmartAlbum smartAlbum = DataContext.Instance.Selection[0].DBObject as SmartAlbum;
    ActionHandlers.EditSmartAlbum(smartAlbum);
  }

  internal static void Action_EditLiveAlbum()
  {
    LiveAlbum liveAlbum = DataContext.Instance.Selection[0].DBObject as LiveAlbum;
    ActionHandlers.EditLiveAlbum(liveAlbum);
  }

  internal static void Action_NewLiveAlbum()
  {
    // Any rename in progress in the library tree is completed before the new album is created and
    // the tree refreshed.
    ActionHandlers.GetApplicationModel().LibraryNavigationModel.CompleteRename();
    LiveAlbum liveAlbum = DBInstance.ExecCommand<LiveAlbum>((CommandWithReturnValue<LiveAlbum>) new LiveAlbum_CreateNew(General.untitled_album));
    uPhoto.frmNewItem dialog = new uPhoto.frmNewItem();
    dialog.Init_LiveAlbum(liveAlbum);
    if (dialog.ShowDialog() != DialogResult.OK)
      return;
    dialog.Finit();
    Folder destinattionFolder = ActionHandlers.GetTargetFolder();
    ActionHandlers.GetApplicationModel().LibraryNavigationModel.ExpandNode((ITreeNode) destinattionFolder);
    // The dialog reports which kind of item the user finally chose. The move, navigation and
    // analytics steps run only when that choice is still LiveAlbum, and they use dialog.LiveAlbum
    // rather than the local liveAlbum.
    if (dialog.SelectedType == uPhoto.frmNewItem.EditTypeEnum.LiveAlbum)
    {
      DBInstance.ExecCommand((BaseCommand) new AlbumBase_MoveToFolder(destinattionFolder, (AlbumBase) dialog.LiveAlbum));
      AlbumSourceRegistry.Navigate(new uState((object) dialog.LiveAlbum));
      ActionHandlers.GetApplicationModel().LibraryNavigationModel.Refresh();
      ActionHandlers.GetApplicationModel().LibraryNavigationModel.Set_NewElement((ITreeNode) null);
      AnalyticsService.Instance.AddNewItem("New Live Album");
    }
    // The tree is refreshed on every OK path. If the destination folder is the object currently
    // shown, the current state is navigated again so the folder view picks up the change.
    ActionHandlers.GetApplicationModel().LibraryNavigationModel.Refresh();
    if ((object) destinattionFolder != DataContext.Instance.CurrentState.SelectedObject)
      return;
    AlbumSourceRegistry.Navigate(DataContext.Instance.CurrentState);
  }

  internal static void Action_SelectAll()
  {
    // No explicit list is passed, only the flag: true here asks for every thumbnail to be
    // selected, while SelectNone below sends false.
    Messages.Instance.Publish<ThumbnailsSetSelection>(new ThumbnailsSetSelection((IList<IThumbObject>) null, true));
  }

  internal static void Action_SelectNone()
  {
    Messages.Instance.Publish<ThumbnailsSetSelection>(new ThumbnailsSetSelection((IList<IThumbObject>) null, false));
  }

  internal static void Action_Find()
  {
  }

  internal static void Action_AdjustDateAndTime()
  {
    // With a selection the dialog works on the selected photos; with nothing selected it falls
    // back to every thumbnail in the current view. The message appears only when neither source
    // yields a picture.
    List<PictureFile> pictureFileList = ActionHandlers.ConvertToPictureFileList(DataContext.Instance.Selection.Count > 0 ? (IEnumerable<ThumbInfo>) DataContext.Instance.Selection : (IEnumerable<ThumbInfo>) DataContext.Instance.Thumbnails, false);
    if (pictureFileList.Count == 0)
    {
      int num1 = (int) MessageBox.Show(frmBatchRename.Please_select_one_or_several_images_to_proceed, BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }
    else
    {
      EditPhotoTimeForm editPhotoTimeForm = new EditPhotoTimeForm();
      editPhotoTimeForm.SetSource(pictureFileList);
      if (editPhotoTimeForm.ShowDialog() != DialogResult.OK)
        return;
      // The wait cursor covers only the apply step, after the dialog has closed, and is reset to
      // the default cursor afterwards.
      Cursor.Current = Cursors.WaitCursor;
      // The form reports whether the shift is relative, so the first argument is its negation,
      // meaning true for an absolute time. The time span, time-zone offset, set-time-zone choice
      // and set-original-file-date choice are passed through unchanged.
      ActionHandlers.Apply_AdjustDateAndTime(!editPhotoTimeForm.IsRelative(), editPhotoTimeForm.GetTimeSpan(), editPhotoTimeForm.GetTimeZoneOffset(), editPhotoTimeForm.GetSetTimeZone(), pictureFileList, editPhotoTimeForm.GetSetOriginalFileDate());
      Cursor.Current = Cursors.Default;
    }
  }

  internal static void Action_BatchRenameFiles()
  {
    // Unlike the date adjustment above, renaming uses only the selection and has no fallback to
    // the whole view.
    List<PictureFile> pictureFileList = ActionHandlers.ConvertToPictureFileList((IEnumerable<ThumbInfo>) DataContext.Instance.Selection, false);
    if (pictureFileList.Count == 0)
    {
      int num1 = (int) MessageBox.Show(frmBatchRename.Please_select_one_or_several_images_to_proceed, BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }
    else
    {
      BatchRenameDialog batchRenameDialog = new BatchRenameDialog();
      // When an album is shown, its name plus an underscore becomes the suggested base name; for
      // example, an album named Trip yields Trip_. In any other context no base name is suggested
      // and null is passed.
      string baseName = DataContext.Instance.CurrentState.SelectedObject is AlbumBase ? (DataContext.Instance.CurrentState.SelectedObject as DbPhysical).Name + "_" : (string) null;
      batchRenameDialog.SetSource(pictureFileList, baseName);
      // The view is reloaded only after OK and only when an album is shown, so the renamed files
      // appear with their new names in that album.
      if (batchRenameDialog.ShowDialog() != DialogResult.OK || !(DataContext.Instance.CurrentState.SelectedObject is AlbumBase))
        return;
      ViewChangeHandler.HandleFolderSelection(false);
    }
  }

  internal static void Action_SetCaptions()
  {
    List<PictureFile> pictureFileList = ActionHandlers.ConvertToPictureFileList((IEnumerable<ThumbInfo>) DataContext.Instance.Selection, false);
    if (pictureFileList.Count == 0)
    {
      int num = (int) MessageBox.Show(frmBatchRename.Please_select_one_or_several_images_to_proceed, BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }
    else
    {
      CaptionEditDialog captionsEditor = new CaptionEditDialog();
      if (captionsEditor.ShowDialog() != DialogResult.OK)
        return;
      // Closing with OK but neither box ticked is treated like Cancel, so no command or job is
      // started.
      if (!captionsEditor.IsDescriptionChecked() && !captionsEditor.IsTitleChecked())
        return;
      // Each caption part is sent only when its box is ticked; an unticked part is passed as null
      // alongside the other text.
      DBInstance.ExecCommand((BaseCommand) new PictureFile_CaptionDescription(pictureFileList, captionsEditor.IsTitleChecked() ? captionsEditor.GetTitle() : (string) null, captionsEditor.IsDescriptionChecked() ? captionsEditor.GetDescription() : (string) null));
      // After the database command, a PictureGroupingJob is started for the Caption metadata
      // field. Its last argument is true only when more than one picture was changed.
      JobManager.Instance.Start((Job) new PictureGroupingJob(Jobs.Captions, pictureFileList, MetadataFields.Caption, pictureFileList.Count > 1));
    }
  }

  internal static void Action_FlagInvert()
  {
    if (DataContext.Instance.Selection.Count <= 0)
      return;
    // The new flag state is the opposite of the first selected item's Tagged value, and it is
    // applied to the whole selection. For example, if the first item is tagged and the second is
    // not, both end up untagged.
    ActionHandlers.ExecuteFlag(!PictureFile.FromObject((object) DataContext.Instance.Selection[0].DBObject).Tagged);
    // After the flag change, IsCodecCheckDone is set to whether the tagged-items album now holds
    // any items, counted inside a read session. All three flag handlers repeat this step.
    using (new DBSessionRead(DBInstance))
      ActionHandlers.GetApplicationModel().IsCodecCheckDone = DBInstance.Executor.GetTreeNodeNumber((ITreeNodeItemsCount) DBInstance.Executor.TaggedQueryAlbum).Count > 0;
    Messages.Instance.Publish<ThumbnailsViewRefresh>(new ThumbnailsViewRefresh());
  }

  internal static void Action_FlagPhoto()
  {
    ActionHandlers.ExecuteFlag(true);
    using (new DBSessionRead(DBInstance))
      ActionHandlers.GetApplicationModel().IsCodecCheckDone = DBInstance.Executor.GetTreeNodeNumber((ITreeNodeItemsCount) DBInstance.Executor.TaggedQueryAlbum).Count > 0;
    Messages.Instance.Publish<ThumbnailsViewRefresh>(new ThumbnailsViewRefresh());
  }

  internal static void Action_DropFlagPhoto()
  {
    ActionHandlers.ExecuteFlag(false);
    // While the tagged node itself is shown, the view is reloaded so photos that just lost their
    // flag disappear from it.
    if (DataContext.Instance.CurrentState.SelectedObject is Node_Tagged)
      ViewChangeHandler.HandleFolderSelection(false);
    using (new DBSessionRead(DBInstance))
      ActionHandlers.GetApplicationModel().IsCodecCheckDone = DBInstance.Executor.GetTreeNodeNumber((ITreeNodeItemsCount) DBInstance.Executor.TaggedQueryAlbum).Count > 0;
    Messages.Instance.Publish<ThumbnailsViewRefresh>(new ThumbnailsViewRefresh());
  }

  internal static void Action_FavoritePhoto()
  {
    // Setting a favorite also refreshes the library tree, not just the thumbnails.
    ActionHandlers.ExecuteFavorite(true);
    Messages.Instance.Publish<ThumbnailsViewRefresh>(new ThumbnailsViewRefresh());
    ActionHandlers.GetApplicationModel().LibraryNavigationModel.Refresh();
  }

  internal static void Action_DropFavoritePhoto()
  {
    ActionHandlers.ExecuteFavorite(false);
    object currentState = DataContext.Instance.CurrentState.SelectedObject;
    // Removing favorites reloads the view when the shown node is Favorites or Faces, since those
    // views can list favorite photos.
    if (currentState is Node_Favorites || currentState is Node_Faces)
      ViewChangeHandler.HandleFolderSelection(false);
    Messages.Instance.Publish<ThumbnailsViewRefresh>(new ThumbnailsViewRefresh());
    ActionHandlers.GetApplicationModel().LibraryNavigationModel.Refresh();
  }

  internal static void Action_MoveToTrash()
  {
    // Trash operations pass the selected thumb objects to ImportModel; the restore and remove
    // handlers below use the same conversion.
    ActionHandlers.GetApplicationModel().ImportModel.MoveToTrash(ThumbInfo.ConvertList((IEnumerable<ThumbInfo>) DataContext.Instance.Selection));
  }

  internal static void Action_WallpaperFillIn()
  {
    // Only the first selected picture is used as wallpaper; an empty selection does nothing. The
    // true flag here selects fill-in, and the fill-out handler passes false.
    List<PictureFile> pictureFileList = ActionHandlers.ConvertToPictureFileList((IEnumerable<ThumbInfo>) DataContext.Instance.Selection, false);
    if (pictureFileList.Count == 0)
      return;
    ThumbnailRotation.UpdateDesktopWallpaper(true, pictureFileList[0]);
  }

  internal static void Action_WallpaperFillOut()
  {
    List<PictureFile> pictureFileList = ActionHandlers.ConvertToPictureFileList((IEnumerable<ThumbInfo>) DataContext.Instance.Selection, false);
    if (pictureFileList.Count == 0)
      return;
    ThumbnailRotation.UpdateDesktopWallpaper(false, pictureFileList[0]);
  }

  internal static void Action_Fullscreen() => FullscreenController.ResizeOrRestoreShellView();

  internal static void Action_TouchUI()
  {
  }

  internal static void Action_RestoreFromTrash()
  {
    ActionHandlers.GetApplicationModel().ImportModel.RestoreFromTrash(ThumbInfo.ConvertList((IEnumerable<ThumbInfo>) DataContext.Instance.Selection));
  }

  internal static void Action_RemoveFromTrash()
  {
    ActionHandlers.GetApplicationModel().ImportModel.RemoveFromTrash(ThumbInfo.ConvertList((IEnumerable<ThumbInfo>) DataContext.Instance.Selection));
  }

  internal static void Action_Photos_Refresh()
  {
    try
    {
      // PreserveViewshift is raised only around the reload and is reset right after it. The reload
      // itself runs only when the current view is a ThumbnailsPage.
      DataContext.Instance.CurrentState.PreserveViewshift = true;
      if ((object) DataContext.Instance.CurrentState.View is ThumbnailsPage)
        ViewChangeHandler.HandleFolderSelection(false);
      DataContext.Instance.CurrentState.PreserveViewshift = false;
    }
    catch (Exception ex)
    {
      // Any failure is recorded as text in the context's CallStack list and then rethrown, so
      // callers still see the original exception.
      DataContext.Instance.CallStack.Add(ex.ToString());
      throw;
    }
  }

  internal static void Action_CreateEvent()
  {
    // A new untitled event is created and added to the default event set before navigating to it,
    // so it shows up wherever that set is listed.
    Event previewEvent = DBInstance.ExecCommand<Event>((CommandWithReturnValue<Event>) new Event_CreateNew(General.untitled_event, (string) null));
    DBInstance.ExecCommand((BaseCommand) new Event_AddToDefaultSet(previewEvent));
    AlbumSourceRegistry.Navigate(new uState((object) previewEvent));
  }

  internal static void Action_FindRelatedFolder()
  {
    // The true flag asks the conversion for something beyond the false used elsewhere; its exact
    // effect comes from ConvertToPictureFileList. An empty result ends the handler.
    List<PictureFile> pictureFileList = ActionHandlers.ConvertToPictureFileList((IEnumerable<ThumbInfo>) DataContext.Instance.Selection, true);
    if (!pictureFileList.Any<PictureFile>())
      return;
    PictureFile inputPicture = pictureFileList.First<PictureFile>();
    // The first picture's first path is resolved to a folder node in the tree. If no node matches,
    // nothing happens.
    FirstPath fileFirstPathObj = DBInstance.Executor.Pic_GetFileFirstPathObj(inputPicture);
    VirtualFolderNode node = DBInstance.Executor.Folders_FindNodeByFirstPath(fileFirstPathObj);
    if (node == null)
      return;
    AlbumSourceRegistry.Navigate(new uState((object) node, (ITreeNode) node)
    {
      NavigationCompleted = (Action) (() =>
      {
        Messages.Instance.Publish<ThumbnailsSetSelection>(new ThumbnailsSetSelection((IList<IThumbObject>) new List<IThumbObject>() { (IThumbObject) inputPicture }, false));
        Messages.Instance.Publish<ThumbnailsSetFirstVisibleThumbnail>(new ThumbnailsSetFirstVisibleThumbnail((IThumbObject) inputPicture));
      })
    });
  }

  internal static void Action_FindRelatedEventsAlbums()
  {
    List<PictureFile> list1 = ActionHandlers.ConvertToPictureFileList((IEnumerable<ThumbInfo>) DataContext.Instance.Selection, true);
    List<IThumbObject> list2;
    using (new DBSessionRead(DBInstance))
      list2 = DBInstance.Executor.PictureFile_GetParents_NoDeleted(list1[0]);
    ActionHandlers.GetApplicationModel().SearchResultNode.Count = list2.Count;
    // The node to return to is updated only when the current object is set and is not a
    // Node_Virtual. Repeating the search from inside a virtual node therefore keeps the earlier
    // real node as PreviousObject.
    ActionHandlers.GetApplicationModel().SearchResultNode.PreviousObject = DataContext.Instance.CurrentState.SelectedObject != null && !(DataContext.Instance.CurrentState.SelectedObject is Node_Virtual) ? DataContext.Instance.CurrentState.SelectedObject : ActionHandlers.GetApplicationModel().SearchResultNode.PreviousObject;
    // The search node is put through the same folder-selected and tree-after-selection steps as a
    // normal tree click, then made the current object. The thumbnails view then loads the list of
    // found parents.
    ThumbnailRotation.Action_FolderSelected((object) ActionHandlers.GetApplicationModel().SearchResultNode, (object) null);
    DialogClosures.Action_TreeAfterSelection((object) ActionHandlers.GetApplicationModel().SearchResultNode, (uState) null);
    DataContext.Instance.CurrentState.SelectedObject = (object) ActionHandlers.GetApplicationModel().SearchResultNode;
    AlbumSourceRegistry.Navigate(ApplicationModel.CurrentModel.GetThumbnailsView(), list2);
    Messages.Instance.Publish<ThumbnailsViewRefresh>(new ThumbnailsViewRefresh());
    Messages.Instance.Publish<WindowFocus>(new WindowFocus());
    // The tree's selection is cleared, so no tree node stays highlighted while the search results
    // are shown.
    ActionHandlers.GetApplicationModel().LibraryNavigationModel.Selection_Clear();
  }

  internal static void Action_CreateEventFromFlaggedPhotos()
  {
    List<PictureFile> list;
    using (new DBSessionRead(DBInstance))
      list = new List<PictureFile>((IEnumerable<PictureFile>) DBInstance.Executor.GetContentOfTaggedAlbum());
    List<IThumbObject> thumbObjectList = new List<IThumbObject>();
    if (list.Count > 0)
    {
      foreach (PictureFile pictureFile in list)
      {
        // Each picture's parents are read in their own short read session. The collected parents
        // are de-duplicated, so an event holding several of the pictures is checked once.
        using (new DBSessionRead(DBInstance))
          thumbObjectList.AddRange((IEnumerable<IThumbObject>) DBInstance.Executor.PictureFile_GetParents(pictureFile));
      }
      thumbObjectList = thumbObjectList.Distinct<IThumbObject>().ToList<IThumbObject>();
      Event parentEvent = DBInstance.ExecCommand<Event>((CommandWithReturnValue<Event>) new Event_CreateNew(General.untitled_event, (string) null));
      DBInstance.ExecCommand((BaseCommand) new Event_AddToDefaultSet(parentEvent));
      // Apply_KeywordsForAddToEvent attaches the tagged pictures to the new event.
      ActionHandlers.Apply_KeywordsForAddToEvent(list, parentEvent);
      // Every event that previously held one of the pictures gets Event_CheckAndMakeThumbnail, so
      // its thumbnail is rechecked after the change.
      foreach (IThumbObject obj in thumbObjectList)
      {
        if (obj is Event thumbObj4CheckAndMake)
          DBInstance.ExecCommand<bool>((CommandWithReturnValue<bool>) new Event_CheckAndMakeThumbnail(thumbObj4CheckAndMake));
      }
      AlbumSourceRegistry.Navigate(new uState((object) parentEvent));
    }
    else
    {
      int num = (int) MessageBox.Show(frmMain.There_are_no_tagged_photos_to_create_event, BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }
  }

  internal static void Action_AddFlaggedPhotosToSelectedEvent()
  {
    List<PictureFile> pictureFileList;
    using (new DBSessionRead(DBInstance))
      pictureFileList = new List<PictureFile>((IEnumerable<PictureFile>) DBInstance.Executor.GetContentOfTaggedAlbum());
    // The first selected item is cast to Event with as; the tagged pictures are added to it and
    // the view then opens that event.
    Event parentEvent = DataContext.Instance.Selection[0].DBObject as Event;
    ActionHandlers.Apply_KeywordsForAddToEvent(pictureFileList, parentEvent);
    AlbumSourceRegistry.Navigate(new uState((object) parentEvent));
  }

  internal static void Action_SplitEvent()
  {
    ThumbViewGL thumbnailsView = ApplicationModel.CurrentModel.GetThumbnailsView();
    // The open thumbnail list is copied to a List, so the split uses a fixed snapshot; if the view
    // or its list is null the handler returns.
    List<ThumbInfo> list = thumbnailsView?.GetOpenThumbList()?.ToList<ThumbInfo>();
    if (list == null)
      return;
    // The pictures are taken in the open list's order, keeping only thumbnails in the view model's
    // selection. The split therefore follows display order, not selection order.
    List<PictureFile> pictureFiles = list.Where<ThumbInfo>((Func<ThumbInfo, bool>) (t => thumbnailsView.ViewModel.Selection.Contains(t))).Select<ThumbInfo, PictureFile>((Func<ThumbInfo, PictureFile>) (x => x.DBObject as PictureFile)).ToList<PictureFile>();
    if (pictureFiles.Count == 0)
      return;
    Event eventToSplit;
    using (new DBSessionRead(DBInstance))
      eventToSplit = DBInstance.Executor.PictureFile_GetParents(pictureFiles[0]).Where<IThumbObject>((Func<IThumbObject, bool>) (x => x is Event)).Select<IThumbObject, Event>((Func<IThumbObject, Event>) (x => x as Event)).FirstOrDefault<Event>();
    string toName = eventToSplit != null ? eventToSplit.Name : General.untitled_event;
    Event splittedEvent = DBInstance.ExecCommand<Event>((CommandWithReturnValue<Event>) new Event_Split(pictureFiles, toName));
    // The split is mirrored into the thumbnail view's calendar hierarchy using the pre-split list
    // and the new event.
    ApplicationModel.CurrentModel.GetThumbnailsView()?.ApplyEventSplitToCalendarHierarchy(list, (IThumbObject) splittedEvent);
    // If a group of events is already shown, the new event is appended to it. Otherwise the shown
    // event and the new one are wrapped in a fresh two-item Node_EventsGroup that becomes the
    // current object.
    if (DataContext.Instance.CurrentState.SelectedObject is Node_EventsGroup)
      ((Node_EventsGroup) DataContext.Instance.CurrentState.SelectedObject).events.Add(splittedEvent);
    else
      DataContext.Instance.CurrentState.SelectedObject = (object) new Node_EventsGroup()
      {
        events = new List<Event>(2)
        {
          DataContext.Instance.CurrentState.SelectedObject as Event,
          splittedEvent
        }
      };
    // The folder-selected step is rerun on the possibly new group object before the tree and
    // thumbnails are refreshed.
    ThumbnailRotation.Action_FolderSelected(DataContext.Instance.CurrentState.SelectedObject, (object) null);
    ActionHandlers.GetApplicationModel().LibraryNavigationModel.Refresh();
    Messages.Instance.Publish<ThumbnailsViewRefresh>(new ThumbnailsViewRefresh());
    Messages.Instance.Publish<WindowFocus>(new WindowFocus());
  }

  internal static void Action_MergeEvents()
  {
    ActionHandlers.Action_MergeEvents(ThumbInfo.ConvertList((IEnumerable<ThumbInfo>) DataContext.Instance.Selection));
  }

  internal static void Action_MakeKeyPhoto()
  {
    // The first selected picture becomes the cover of the shown album. The album is reselected and
    // the thumbnails are shown again, so the new cover appears.
    DBInstance.ExecCommand((BaseCommand) new PictureFileParent_SetCover(DataContext.Instance.CurrentState.SelectedObject as AlbumBase, DataContext.Instance.Selection[0].DBObject as PictureFile));
    ThumbnailRotation.Action_FolderSelected(DataContext.Instance.CurrentState.SelectedObject, (object) null);
    ThumbnailRotation.HandleThumbnailsShow();
  }

  internal static void Action_MakeKeyPhotoContext()
  {
    bool flag = false;
    // Three contexts set a cover, and whichever branch runs raises the flag. With any other shown
    // object nothing is changed and no message is shown.
    if (DataContext.Instance.CurrentState.SelectedObject is AlbumBase)
    {
      // In an album, the cover is set on the shown album from the first selected picture.
      DBInstance.ExecCommand((BaseCommand) new PictureFileParent_SetCover(DataContext.Instance.CurrentState.SelectedObject as AlbumBase, DataContext.Instance.Selection[0].DBObject as PictureFile));
      ThumbnailRotation.Action_FolderSelected(DataContext.Instance.CurrentState.SelectedObject, (object) null);
      flag = true;
    }
    else if (DataContext.Instance.CurrentState.SelectedObject is EventSet || DataContext.Instance.CurrentState.SelectedObject is Folder || DataContext.Instance.CurrentState.SelectedObject is Node_Events)
    {
      // When an event set, folder or events node is shown, the selected item is itself the album
      // whose cover changes. The picture comes from DataContext.Instance.EventReplacer rather than
      // from the selection.
      DBInstance.ExecCommand((BaseCommand) new PictureFileParent_SetCover(ActionHandlers.GetDataContext().Selection[0].DBObject as AlbumBase, DataContext.Instance.EventReplacer as PictureFile));
      // Only the changed thumbnail is updated, then the view's cached dictionary values are
      // refreshed and the view redrawn.
      Messages.Instance.Publish<ThumbnailsUpdateThumbnail>(new ThumbnailsUpdateThumbnail(ActionHandlers.GetDataContext().Selection[0], ActionHandlers.GetDataContext().Selection[0].DBObject));
      ApplicationModel.CurrentModel.GetThumbnailsView()?.RefreshAllDictionaryValues();
      Messages.Instance.Publish<ThumbnailsViewRefresh>(new ThumbnailsViewRefresh());
      flag = true;
    }
    else if (DataContext.Instance.CurrentState.SelectedObject is Person selectedObject)
    {
      // In a person view, the selection holds FaceViewModel objects. The face's id becomes the
      // person's cover, and the face's file id and UserCover are set on the in-memory person to
      // match.
      DBInstance.ExecCommand((BaseCommand) new Person_SetCover(selectedObject, (ActionHandlers.GetDataContext().Selection[0].DBObject as FaceViewModel).Face.ObjID));
      selectedObject.LargeCoverFileId = (ActionHandlers.GetDataContext().Selection[0].DBObject as FaceViewModel).File.ObjID;
      selectedObject.UserCover = true;
      // Faces_PersonEnsureCover is called inside a write session, unlike the read sessions used
      // elsewhere here.
      using (new DBSessionWrite(DBInstance))
        DBInstance.Executor.Faces_PersonEnsureCover(selectedObject, (ActionHandlers.GetDataContext().Selection[0].DBObject as FaceViewModel).Face.ObjID);
      ThumbnailRotation.Action_FolderSelected(DataContext.Instance.CurrentState.SelectedObject, (object) null);
      flag = true;
    }
    if (!flag)
      return;
    int num = (int) MessageBox.Show(frmMain.Cover_photo_has_been_set, BasicConstant.ProductName, MessageBoxButtons.OK);
    ThumbnailRotation.HandleThumbnailsShow();
  }

  internal static void Action_MakeKeyPhotoMonthContext()
  {
    // The month cover applies only when a calendar month is shown and something is selected; the
    // first selected item must also be a PictureFile.
    if (!(DataContext.Instance.CurrentState.SelectedObject is CalendarMonthQueryAlbum selectedObject1) || DataContext.Instance.Selection.Count == 0)
      return;
    PictureFile selectedObject2 = DataContext.Instance.Selection[0].DBObject as PictureFile;
    if (selectedObject2 == null)
      return;
    DBInstance.ExecCommand((BaseCommand) new CalendarMonth_SetCover(selectedObject1, selectedObject2));
    ThumbnailRotation.Action_FolderSelected(DataContext.Instance.CurrentState.SelectedObject, (object) null);
    int num = (int) MessageBox.Show(frmMain.Cover_photo_has_been_set, BasicConstant.ProductName, MessageBoxButtons.OK);
    ThumbnailRotation.HandleThumbnailsShow();
  }

  internal static void Action_MakeKeyPhotoYearContext()
  {
    CalendarMonthQueryAlbum calendarSelection = DataContext.Instance.CurrentState.SelectedObject as CalendarMonthQueryAlbum;
    if (calendarSelection == null || DataContext.Instance.Selection.Count == 0)
      return;
    PictureFile selectedObject = DataContext.Instance.Selection[0].DBObject as PictureFile;
    if (selectedObject == null)
      return;
    // The year album is found by matching Years: a month whose Year is Y matches the year album
    // whose Year is also Y. No match ends the handler with no change and no message.
    CalendarYearQueryAlbum yearQueryAlbum = DBInstance.Executor.Calendar_GetYears().FirstOrDefault<CalendarYearQueryAlbum>((Func<CalendarYearQueryAlbum, bool>) (year => year.Year == calendarSelection.Year));
    if (yearQueryAlbum == null)
      return;
    DBInstance.ExecCommand((BaseCommand) new CalendarYear_SetCover(yearQueryAlbum, selectedObject));
    ThumbnailRotation.Action_FolderSelected(DataContext.Instance.CurrentState.SelectedObject, (object) null);
    int num = (int) MessageBox.Show(frmMain.Cover_photo_has_been_set, BasicConstant.ProductName, MessageBoxButtons.OK);
    ThumbnailRotation.HandleThumbnailsShow();
  }

  internal static void Action_ConvertToAlbum()
  {
    List<Album> albumList = new List<Album>();
    List<IThumbObject> thumbObjectList = new List<IThumbObject>();
    // The selection is copied with ToList first, so the loop runs over a fixed list while the
    // commands change the library.
    foreach (ThumbInfo thumbInfo in ActionHandlers.GetDataContext().Selection.ToList<ThumbInfo>())
    {
      Event dbObject = thumbInfo.DBObject as Event;
      // Each selected event becomes a new album in the target folder, named after the event.
      // Event_Convert then moves the event's content into that album.
      Folder destinattionFolder = ActionHandlers.GetTargetFolder();
      ActionHandlers.GetApplicationModel().LibraryNavigationModel.ExpandNode((ITreeNode) destinattionFolder);
      Album newAlbum = DBInstance.ExecCommand<Album>((CommandWithReturnValue<Album>) new Album_CreateNewInFolder(destinattionFolder, dbObject.Name));
      DBInstance.ExecCommand((BaseCommand) new Event_Convert(dbObject, newAlbum));
      thumbObjectList.Add((IThumbObject) dbObject);
      albumList.Add(newAlbum);
    }
    ActionHandlers.GetApplicationModel().LibraryNavigationModel.Refresh();
    // After the loop the tree is refreshed once and the first new album is highlighted. The
    // converted events are then removed from the thumbnails view.
    ActionHandlers.GetApplicationModel().LibraryNavigationModel.Set_NewElement((ITreeNode) albumList[0]);
    Messages.Instance.Publish<RemoveThumbnails>(new RemoveThumbnails(thumbObjectList));
    Messages.Instance.Publish<ThumbnailsViewRefresh>(new ThumbnailsViewRefresh());
  }

  internal static void Action_HideFromTimeline()
  {
    // Each selected item is cast to Event and marked hidden with true; the restore handler below
    // sends false for the same command.
    foreach (ThumbInfo thumbInfo in ActionHandlers.GetDataContext().Selection)
      DBInstance.ExecCommand((BaseCommand) new TimeLine_MarkEvent(thumbInfo.DBObject as Event, true));
  }

  internal static void Action_RestoreToTimeline()
  {
    foreach (ThumbInfo thumbInfo in ActionHandlers.GetDataContext().Selection)
      DBInstance.ExecCommand((BaseCommand) new TimeLine_MarkEvent(thumbInfo.DBObject as Event, false));
  }

  internal static void Action_Cut()
  {
    // The current shown object is stored with the clipboard items as their source; Action_Paste
    // reads it back from ThumbObjectStore.syncRoot to know where cut pictures come from.
    ThumbObjectStore.SetClipboard(ThumbInfo.ConvertList((IEnumerable<ThumbInfo>) ActionHandlers.GetDataContext().Selection), ThumbObjectStore.ClipboardMode.Cut, (object) (IThumbObject) DataContext.Instance.CurrentState.SelectedObject);
    Messages.Instance.Publish<ThumbnailsViewRefresh>(new ThumbnailsViewRefresh());
  }

  internal static void Action_Copy()
  {
    ThumbObjectStore.SetClipboard(ThumbInfo.ConvertList((IEnumerable<ThumbInfo>) ActionHandlers.GetDataContext().Selection), ThumbObjectStore.ClipboardMode.Copy, DataContext.Instance.CurrentState.SelectedObject);
    Messages.Instance.Publish<ThumbnailsViewRefresh>(new ThumbnailsViewRefresh());
  }

  internal static void Action_Paste()
  {
    // The first clipboard item decides which kind of paste runs. Pictures go into a
    // PictureFileParent, while folders, albums and smart albums go into a Folder.
    IThumbObject clipboardObject = ThumbObjectStore.thumbObjects[0];
    if (clipboardObject is PictureFile && DataContext.Instance.CurrentState.SelectedObject is PictureFileParent)
    {
      PictureFileParent target = DataContext.Instance.CurrentState.SelectedObject as PictureFileParent;
      // The source parent is the object that was shown when Cut or Copy ran.
      PictureFileParent pictureFileParent = ThumbObjectStore.syncRoot as PictureFileParent;
      foreach (PictureFile pictureFile in ThumbObjectStore.thumbObjects)
      {
        // A copy adds each picture only if the target does not already contain it, so pasting
        // twice creates no duplicates.
        if (ThumbObjectStore.cacheEntry == ThumbObjectStore.ClipboardMode.Copy)
        {
          bool flag = false;
          using (new DBSessionRead(DBInstance))
            flag = !DBInstance.Executor.PictureFileParent_Contains(target, pictureFile);
          if (flag)
            DBInstance.ExecCommand((BaseCommand) new PictureFileParent_AddPictureFile(target, pictureFile));
        }
        else if (ThumbObjectStore.cacheEntry == ThumbObjectStore.ClipboardMode.Cut)
        {
          // A cut removes the picture from the source first, then adds it to the target only if it
          // is not already there.
          DBInstance.ExecCommand((BaseCommand) new PictureFileParent_DelPictureFile(pictureFileParent, pictureFile));
          bool flag = false;
          using (new DBSessionRead(DBInstance))
            flag = !DBInstance.Executor.PictureFileParent_Contains(target, pictureFile);
          if (flag)
            DBInstance.ExecCommand((BaseCommand) new PictureFileParent_AddPictureFile(target, pictureFile));
        }
      }
      // After a cut out of an event, that event's thumbnail is rechecked. If the target is an
      // event and its recheck returns true, the shown object is reselected.
      if (pictureFileParent is Event && ThumbObjectStore.cacheEntry == ThumbObjectStore.ClipboardMode.Cut)
        DBInstance.ExecCommand<bool>((CommandWithReturnValue<bool>) new Event_CheckAndMakeThumbnail(pictureFileParent as Event));
      if (target is Event && DBInstance.ExecCommand<bool>((CommandWithReturnValue<bool>) new Event_CheckAndMakeThumbnail(target as Event)))
        ThumbnailRotation.Action_FolderSelected(DataContext.Instance.CurrentState.SelectedObject, (object) null);
    }
    else if ((clipboardObject is Folder || clipboardObject is Album || clipboardObject is SmartAlbum) && DataContext.Instance.CurrentState.SelectedObject is Folder)
    {
      Folder parent = DataContext.Instance.CurrentState.SelectedObject as Folder;
      List<DbPhysical> dbPhysicalList = new List<DbPhysical>();
      foreach (IThumbObject thumbObject in ThumbObjectStore.thumbObjects)
        dbPhysicalList.Add(thumbObject as DbPhysical);
      // Folders and albums are pasted as a whole, with one copy-paste or cut-paste command for the
      // entire list.
      if (ThumbObjectStore.cacheEntry == ThumbObjectStore.ClipboardMode.Copy)
        DBInstance.ExecCommand((BaseCommand) new Command_CopyPaste((DbPhysical) parent, dbPhysicalList));
      else if (ThumbObjectStore.cacheEntry == ThumbObjectStore.ClipboardMode.Cut)
        DBInstance.ExecCommand((BaseCommand) new Command_CutPaste((DbPhysical) parent, dbPhysicalList));
    }
    // The pasted items are copied before a cut clears the store, so they can still be selected and
    // scrolled to after navigation.
    List<IThumbObject> list1 = new List<IThumbObject>((IEnumerable<IThumbObject>) ThumbObjectStore.thumbObjects);
    if (ThumbObjectStore.cacheEntry == ThumbObjectStore.ClipboardMode.Cut)
      ThumbObjectStore.Clear();
    // The shown object is navigated again, then the pasted items are selected and the view scrolls
    // to the first of them.
    AlbumSourceRegistry.Navigate(new uState((object) DataContext.Instance.CurrentState.SelectedObject));
    Messages.Instance.Publish<ThumbnailsSetSelection>(new ThumbnailsSetSelection((IList<IThumbObject>) list1, false));
    Messages.Instance.Publish<ThumbnailsSetFirstVisibleThumbnail>(new ThumbnailsSetFirstVisibleThumbnail(list1[0]));
    Messages.Instance.Publish<ThumbnailsViewRefresh>(new ThumbnailsViewRefresh());
  }

  internal static async Task Action_Settings(
    SettingTypeEnum section,
    AccountType accountKind)
  {
    // Application setting sections are mapped to the settings window's sections, and any value not
    // listed opens General.
    SettingsSection initialSection;
    switch (section)
    {
      case SettingTypeEnum.Appearance:
        initialSection = SettingsSection.Appearance;
        break;
      case SettingTypeEnum.Advanced:
        initialSection = SettingsSection.Advanced;
        break;
      case SettingTypeEnum.RAW:
        initialSection = SettingsSection.Raw;
        break;
      case SettingTypeEnum.Accounts:
        initialSection = SettingsSection.Accounts;
        break;
      case SettingTypeEnum.Lang:
        initialSection = SettingsSection.Language;
        break;
      case SettingTypeEnum.Apps:
        initialSection = SettingsSection.Apps;
        break;
      default:
        initialSection = SettingsSection.General;
        break;
    }
    // Only the four listed account types preselect an account; any other value leaves
    // initialAccount as a null AccountKind?.
    AccountKind? initialAccount;
    switch (accountKind)
    {
      case AccountType.Flickr:
        initialAccount = new AccountKind?(AccountKind.Flickr);
        break;
      case AccountType.Google:
        initialAccount = new AccountKind?(AccountKind.GooglePhotos);
        break;
      case AccountType.Gmail:
        initialAccount = new AccountKind?(AccountKind.Gmail);
        break;
      case AccountType.SmugMug:
        initialAccount = new AccountKind?(AccountKind.SmugMug);
        break;
      default:
        initialAccount = new AccountKind?();
        break;
    }
    // The settings window receives the live project settings plus the installed-extension flags
    // and callbacks for changing the store path, showing known folders and creating account
    // connectors.
    SettingsContext settingsContext = new SettingsContext()
    {
      Settings = uCoreServices.Settings.ProjectSettings
    };
    settingsContext.InitialSection = initialSection;
    settingsContext.InitialAccount = initialAccount;
    settingsContext.RawExtensionInstalled = ActionHandlers.GetApplicationModel().RAWExtensionInstalled;
    settingsContext.HeicExtensionInstalled = ActionHandlers.GetApplicationModel().HEICExtensionInstalled;
    settingsContext.ChangeStorePath = (Action) (() => new WpfDialog().SelecteTargetFolder<Microsoft.UI.Xaml.Window>(frmExportPhotos.select_target_folder));
    settingsContext.ShowKnownFolders = (Action) (() => FileUtilite.ShowKnownFolders<Microsoft.UI.Xaml.Window>((Microsoft.UI.Xaml.Window) ApplicationModel.CurrentModel.MainViewModel.Window));
    settingsContext.CreateAccountConnectors = new Func<Action<Action>, IReadOnlyList<IAccountConnector>>(AccountConnectorFactory.CreateAccountConnectors);
    // The awaited result is false when the window reports no confirmed change, and in that case
    // nothing is saved or refreshed.
    bool flag = await new SettingsWindow(settingsContext).ShowAsync(ActionHandlers.GetApplicationModel().WindowHandle, ActionHandlers.GetApplicationModel().MainShell.ActualTheme);
    if (!flag)
      return;
    // After confirmation, the cache is reset, the database and app settings are saved, uploads are
    // resumed and the window backdrop is reapplied. The photo view is reloaded unless the Accounts
    // section was opened.
    DBInstance.Executor.ResetCache((IEnumerable<DateTime>) null);
    DBInstance.sSaveDB();
    uStorage.AppSettings.AppSetting.Save();
    CallbackHolder.ResumeUploadsAfterSettingsChange();
    ViewCommands.ResumeCloudUploadsAfterSettingsChange();
    ActionHandlers.GetApplicationModel().MainViewModel.Window.ApplyBackdrop();
    if (section == SettingTypeEnum.Accounts)
      return;
    ActionHandlers.Action_Photos_Refresh();
  }

  internal static void Action_ProvideFeedback()
  {
    // The three web links all go through ParametrizedAction, each with its own BasicConstant key.
    ActionHandlers.ParametrizedAction(BasicConstant.Feedback);
  }

  internal static void Action_VisitUserGuide()
  {
    ActionHandlers.ParametrizedAction(BasicConstant.UserGuide);
  }

  internal static void Action_VisitWebSite()
  {
    ActionHandlers.ParametrizedAction(BasicConstant.Website);
  }

  internal static void Action_AboutCalretec()
  {
    // The about form is stored in StateMonitor before it is shown modally, so the model refers to
    // it while it is open.
    ActionHandlers.GetApplicationModel().StateMonitor = new AboutForm();
    int num = (int) ActionHandlers.GetApplicationModel().StateMonitor.ShowDialog();
  }

  internal static void Action_Debug_CrashReport()
  {
    // A fixed demo exception is passed to LogSender, so the crash-report path can be exercised
    // without a real failure.
    ActionHandlers.GetApplicationModel().LogSender.Invoke(new Exception("Just for demo"));
  }

  internal static void Action_Photos_DeleteFromDisk()
  {
    ObservableCollectionEx<ThumbInfo> selection = ActionHandlers.GetDataContext().Selection;
    // Every selected item's DBObject is passed to the disk deletion, not only pictures, together
    // with the flag true.
    PictureClosures.DeletePhotosFromDisk(selection.Select<ThumbInfo, IThumbObject>((Func<ThumbInfo, IThumbObject>) (x => x.DBObject)).ToList<IThumbObject>(), true);
  }

  internal static void Action_Zoom_ActualSize()
  {
    // The zoom handlers only publish a Zoom message; whichever view subscribes carries it out.
    Messages.Instance.Publish<Zoom>(new Zoom(ZoomCommand.ActualSize));
  }

  internal static void Action_Zoom_FitToWindow()
  {
    Messages.Instance.Publish<Zoom>(new Zoom(ZoomCommand.FitToWindow));
  }

  internal static void Action_Zoom_In()
  {
    Messages.Instance.Publish<Zoom>(new Zoom(ZoomCommand.ZoomIn));
  }

  internal static void Action_Zoom_Out()
  {
    Messages.Instance.Publish<Zoom>(new Zoom(ZoomCommand.ZoomOut));
  }

  internal static void Action_MergeAlbums()
  {
    ActionHandlers.Action_MergeAlbum(ThumbInfo.ConvertList((IEnumerable<ThumbInfo>) ActionHandlers.GetDataContext().Selection));
  }

  internal static void Action_NewLibraryItem()
  {
    ActionHandlers.CreateLibraryItem();
  }

  internal static void Action_Photos_SlideshowRun()
  {
    // The slideshow starts only when ValidateContext4Show accepts the current context.
    if (!ThumbnailRotation.ValidateContext4Show())
      return;
    ViewCommands.Toolbar_SlideShow();
  }

  internal static void Action_SetDefaultEditProgram()
  {
    // The first selected item not marked deleted decides the file type. Its extension is
    // lowercased, so a file ending in .JPG is configured under .jpg.
    ThumbInfo thumbInfo = ActionHandlers.GetDataContext().Selection.Where<ThumbInfo>((Func<ThumbInfo, bool>) (x => x.NotDeleted)).FirstOrDefault<ThumbInfo>();
    if (thumbInfo == null)
      return;
    string nameWithDot = new FileInfoExt(DBInstance.Executor.Pic_GetFullFilePath(thumbInfo.DBObject as PictureFile)).Extension.ToLower();
    Calretec.UI.SetDefaultEditorController associationSettings = new Calretec.UI.SetDefaultEditorController();
    associationSettings.Init(nameWithDot);
  }

  internal static void Action_EditWithDefaultProgram()
  {
    // The first selected item that is a PictureFile is edited, and a selection holding none does
    // nothing.
    PictureFile pictureFile = ActionHandlers.GetDataContext().Selection.Select<ThumbInfo, PictureFile>((Func<ThumbInfo, PictureFile>) (x => x.DBObject as PictureFile)).FirstOrDefault<PictureFile>((Func<PictureFile, bool>) (x => x != null));
    if (pictureFile == null)
      return;
    string nameWithDot = new FileInfoExt(DBInstance.Executor.Pic_GetFullFilePath(pictureFile)).Extension.ToLower();
    // The configured editor is looked up by lowercase extension. A missing key or an empty name
    // gives the same message as an editor that cannot be found later.
    if (!uCoreServices.Settings.ProjectSettings.ApplicationsToEdit.DefaultEditProgram.ContainsKey(nameWithDot) || string.IsNullOrEmpty(uCoreServices.Settings.ProjectSettings.ApplicationsToEdit.DefaultEditProgram[nameWithDot]))
    {
      int num = (int) MessageBox.Show(string.Format(frmMain.There_is_no_configured_default_edit_program, (object) nameWithDot), BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }
    else
    {
      // The candidates are the system's associations for the extension plus every configured
      // application path that yields a descriptor. The first candidate whose AppName equals the
      // configured name is used; for example, if .jpg is configured as X, the descriptor named X
      // opens the file.
      List<FileAssociations.AssociationDescriptor> associationDescriptorList = FileAssociations.GetAssociations(nameWithDot);
      foreach (string applicationPath in uCoreServices.Settings.ProjectSettings.ApplicationsToEdit.ApplicationPaths)
      {
        FileAssociations.AssociationDescriptor applicationDescriptor = FileAssociations.GetApplicationDescriptor(applicationPath);
        if (applicationDescriptor != null)
          associationDescriptorList.Add(applicationDescriptor);
      }
      FileAssociations.AssociationDescriptor applictaion = associationDescriptorList.Where<FileAssociations.AssociationDescriptor>((Func<FileAssociations.AssociationDescriptor, bool>) (x => x.AppName == uCoreServices.Settings.ProjectSettings.ApplicationsToEdit.DefaultEditProgram[nameWithDot])).FirstOrDefault<FileAssociations.AssociationDescriptor>();
      if (applictaion == null)
      {
        int num = (int) MessageBox.Show(string.Format(frmMain.There_is_no_configured_default_edit_program, (object) nameWithDot), BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      else
        ThumbnailRotation.OpenFilesInEditor(applictaion, new List<PictureFile>()
        {
          pictureFile
        });
    }
  }

  internal static void Action_ShowExifProperties()
  {
    PictureFile pictureFile = ActionHandlers.GetDataContext().Selection.Select<ThumbInfo, PictureFile>((Func<ThumbInfo, PictureFile>) (x => x.DBObject as PictureFile)).FirstOrDefault<PictureFile>((Func<PictureFile, bool>) (x => x != null));
    if (pictureFile == null)
      return;
    ActionHandlers.AssignShowESAProperties((IThumbObject) pictureFile);
  }

  internal static void Action_Toolbar_EditWithExternal()
  {
    // The same candidate sources as the default-editor lookup, but in the opposite order:
    // configured applications are added first and the system associations for the first selected
    // picture's extension last.
    List<PictureFile> list = ActionHandlers.ConvertToPictureFileList((IEnumerable<ThumbInfo>) ActionHandlers.GetDataContext().Selection, false);
    ContextMenuStrip menu = new ContextMenuStrip();
    menu.ImageScalingSize = new Size(32, 32);
    List<FileAssociations.AssociationDescriptor> associationDescriptorList = new List<FileAssociations.AssociationDescriptor>();
    foreach (string applicationPath in uCoreServices.Settings.ProjectSettings.ApplicationsToEdit.ApplicationPaths)
    {
      FileAssociations.AssociationDescriptor applicationDescriptor = FileAssociations.GetApplicationDescriptor(applicationPath);
      if (applicationDescriptor != null)
        associationDescriptorList.Add(applicationDescriptor);
    }
    // System associations are left out when HideDefaultPrograms is set. The extension here is used
    // as returned, without lowercasing.
    if (list[0] != null && !uCoreServices.Settings.ProjectSettings.ApplicationsToEdit.HideDefaultPrograms)
      associationDescriptorList.AddRange((IEnumerable<FileAssociations.AssociationDescriptor>) FileAssociations.GetAssociations(new FileInfoExt(DBInstance.Executor.Pic_GetFullFilePath(list[0])).Extension));
    // Reversing the list puts the system associations first, in reverse order, and the configured
    // applications last.
    associationDescriptorList.Reverse();
    foreach (FileAssociations.AssociationDescriptor associationDescriptor in associationDescriptorList)
    {
      ToolStripMenuItem toolStripMenuItem1 = new ToolStripMenuItem();
      toolStripMenuItem1.Text = associationDescriptor.AppName;
      // Each item carries its descriptor in Tag, so the shared OpenWithApplication click handler
      // can tell which application was chosen.
      toolStripMenuItem1.Tag = (object) associationDescriptor;
      toolStripMenuItem1.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
      toolStripMenuItem1.TextImageRelation = TextImageRelation.ImageAboveText;
      toolStripMenuItem1.Font = new Font(FontNames.Controls_TextBox, 9f);
      toolStripMenuItem1.ImageScaling = ToolStripItemImageScaling.SizeToFit;
      toolStripMenuItem1.Click += new EventHandler(Calretec.UI.Controller.Extensions.OpenWithApplication);
      // An icon is attached only when FileAssociations.Icons already holds one under the
      // application's name.
      if (FileAssociations.Icons.ContainsKey(associationDescriptor.AppName))
        toolStripMenuItem1.Image = (Image) FileAssociations.Icons[associationDescriptor.AppName];
      menu.Items.Add((ToolStripItem) toolStripMenuItem1);
    }
    // A final entry opens the editor for the configured applications list.
    ToolStripMenuItem toolStripMenuItem3 = new ToolStripMenuItem();
    toolStripMenuItem3.Text = General.Add_Change_applications_list;
    toolStripMenuItem3.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
    toolStripMenuItem3.TextImageRelation = TextImageRelation.ImageAboveText;
    toolStripMenuItem3.Font = new Font(FontNames.Controls_TextBox, 9f);
    toolStripMenuItem3.ImageScaling = ToolStripItemImageScaling.SizeToFit;
    toolStripMenuItem3.Click += new EventHandler(Calretec.UI.Controller.Extensions.EditApplicationsList);
    menu.Items.Add((ToolStripItem) toolStripMenuItem3);
  }

  internal static void Action_Help_Troubleshooting()
  {
    TroubleshootingForm troubleshootingForm = new TroubleshootingForm();
    // The troubleshooting form gets handlers for closing, writing the log and removing faces, and
    // is shown modelessly.
    troubleshootingForm.SetCloseAction(new EventHandler(ActionHandlers.OnTroubleshootingClosed));
    troubleshootingForm.WriteLogRequested = new EventHandler(ActionHandlers.OnTroubleshootingWriteLog);
    troubleshootingForm.RemoveFacesRequested = new EventHandler(ActionHandlers.OnTroubleshootingRemoveFaces);
    troubleshootingForm.Show();
  }

  internal static void Action_Edit()
  {
    // The shared edit handler is called directly with a null sender and null event arguments.
    EditCommandHandler.EditEventHandler((object) null, (EventArgs) null);
  }

  internal static void Action_Share()
  {
    // Sharing needs at least one picture in the selection; otherwise a message is shown and no
    // menu is built.
    if (!ActionHandlers.ConvertToPictureFileList((IEnumerable<ThumbInfo>) ActionHandlers.GetDataContext().Selection, false).Any<PictureFile>())
    {
      int num1 = (int) MessageBox.Show(frmMain.Please_select_one_or_several_images_share, BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }
    else
    {
      ContextMenuStrip contextMenuStrip1 = new ContextMenuStrip();
      contextMenuStrip1.ImageScalingSize = new Size(32, 32);
      // The first item is a disabled heading, and every real item uses ShareMenuItemClick, so that
      // handler must tell the entries apart.
      contextMenuStrip1.Items.Add(ThumbnailRotation.ActionButtonToolstripMenuItem(SharePhotos.Select_share_target, (object) null, (Image) null, new EventHandler(ActionHandlers.ShareMenuItemClick)));
      contextMenuStrip1.Items.Add((ToolStripItem) new ToolStripSeparator());
      contextMenuStrip1.Items[0].Enabled = false;
      contextMenuStrip1.Items.Add(ThumbnailRotation.ActionButtonToolstripMenuItem("Share on Facebook", (object) "Share photo on Facebook", (Image) IconProvider.GetFacebookIcon(), new EventHandler(ActionHandlers.ShareMenuItemClick)));
      contextMenuStrip1.Items.Add(ThumbnailRotation.ActionButtonToolstripMenuItem("Share on Facebook Timeline", (object) "Post photos to your Facebook Timeline", (Image) IconProvider.GetFacebookTimelineIcon(), new EventHandler(ActionHandlers.ShareMenuItemClick)));
      contextMenuStrip1.Items.Add(ThumbnailRotation.ActionButtonToolstripMenuItem("Share on Facebook Twitter", (object) "Post photos to Twitter", (Image) IconSetLoader.GetTwitterIcon(), new EventHandler(ActionHandlers.ShareMenuItemClick)));
      contextMenuStrip1.Items.Add((ToolStripItem) new ToolStripSeparator());
      contextMenuStrip1.Items.Add(ThumbnailRotation.ActionButtonToolstripMenuItem(SharePhotos.Send_by_email, (object) "Send photo by email using MS Outlook", (Image) ContextItemsProvider.GetEmailIcon(), new EventHandler(ActionHandlers.ShareMenuItemClick)));
      contextMenuStrip1.Items.Add(ThumbnailRotation.ActionButtonToolstripMenuItem(SharePhotos.Print, (object) "Print photos", (Image) ContextItemsProvider.GetPrintIcon(), new EventHandler(ActionHandlers.ShareMenuItemClick)));
      contextMenuStrip1.Items.Add(ThumbnailRotation.ActionButtonToolstripMenuItem(frmExportPhotos.Export_photos, (object) "Export photos in JPEG or TIFF formats to a selected folder", (Image) IconProvider.GetExportIcon(), new EventHandler(ActionHandlers.ShareMenuItemClick)));
      contextMenuStrip1.Items.Add((ToolStripItem) new ToolStripSeparator());
      contextMenuStrip1.Items.Add(ThumbnailRotation.ActionButtonToolstripMenuItem(SharePhotos.Set_as_wallpaper, (object) "Set photo as desktop wallpaper", (Image) ContextItemsProvider.GetWallpaperIcon(), new EventHandler(ActionHandlers.ShareMenuItemClick)));
      // The last item added is the wallpaper entry, which receives two sub-items calling the
      // fill-in and fill-out handlers.
      ToolStripMenuItem toolStripMenuItem1 = contextMenuStrip1.Items[contextMenuStrip1.Items.Count - 1] as ToolStripMenuItem;
      ToolStripMenuItem toolStripMenuItem3 = new ToolStripMenuItem();
      toolStripMenuItem3.Text = frmMain.Wallpaper_Fill_In;
      toolStripMenuItem3.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
      toolStripMenuItem3.TextImageRelation = TextImageRelation.ImageAboveText;
      toolStripMenuItem3.ImageScaling = ToolStripItemImageScaling.SizeToFit;
      toolStripMenuItem3.Font = new Font(FontNames.Tree_Node, 10f);
      toolStripMenuItem3.Click += (EventHandler) ((s, a) => ActionHandlers.Action_WallpaperFillIn());
      toolStripMenuItem1.DropDownItems.Add((ToolStripItem) toolStripMenuItem3);
      toolStripMenuItem3 = new ToolStripMenuItem();
      toolStripMenuItem3.Text = frmMain.Wallpaper_Fill_Out;
      toolStripMenuItem3.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
      toolStripMenuItem3.TextImageRelation = TextImageRelation.ImageAboveText;
      toolStripMenuItem3.ImageScaling = ToolStripItemImageScaling.SizeToFit;
      toolStripMenuItem3.Click += (EventHandler) ((s, a) => ActionHandlers.Action_WallpaperFillOut());
      toolStripMenuItem3.Font = new Font(FontNames.Tree_Node, 10f);
      toolStripMenuItem1.DropDownItems.Add((ToolStripItem) toolStripMenuItem3);
      // The menu opens at the mouse position and unfolds above and to the left of it.
      contextMenuStrip1.Show(Cursor.Position, ToolStripDropDownDirection.AboveLeft);
    }
  }

  internal static void Action_MovePhotosTo(bool newAlbum, bool shortCircuit)
  {
    using (uPhoto.frmMoveTo copyOrMoveToDialog = new uPhoto.frmMoveTo())
    {
      EventSet eventSet;
      using (new DBSessionRead(DBInstance))
        eventSet = DBInstance.Executor.EventsSet;
      List<PictureFileParent> pictureFileParentList = new List<PictureFileParent>();
      // The move targets depend on the flags: newAlbum adds the events returned by
      // EventSet_EventsWithOutProtected, sorted by name, and shortCircuit adds every album.
      if (newAlbum)
        pictureFileParentList.AddRange((IEnumerable<PictureFileParent>) DBInstance.Executor.EventSet_EventsWithOutProtected(eventSet).OrderBy<Event, string>((Func<Event, string>) (x => x.Name)).ToList<Event>());
      if (shortCircuit)
      {
        List<Album> albums;
        using (new DBSessionRead(DBInstance))
          albums = DBInstance.Executor.Albums.Where<Album>((Func<Album, bool>) (album => true)).ToList<Album>();
        pictureFileParentList.AddRange(albums.Cast<PictureFileParent>());
      }
      copyOrMoveToDialog.Init(pictureFileParentList, shortCircuit);
      // Cancel ends the move. With OK, a target chosen from the list is needed, except in
      // shortCircuit mode where a typed TargetName without a chosen target is also accepted.
      if (copyOrMoveToDialog.ShowDialog() != DialogResult.OK || copyOrMoveToDialog.SelectedTarget == null && !(copyOrMoveToDialog.TargetName != null & shortCircuit))
        return;
      List<PictureFile> list = ActionHandlers.ConvertToPictureFileList((IEnumerable<ThumbInfo>) ActionHandlers.GetDataContext().Selection, true);
      List<PictureFile> pictureFileList = new List<PictureFile>();
      Dictionary<int, List<PictureFile>> parentsMap;
      using (new DBSessionRead(DBInstance))
        parentsMap = DBInstance.Executor.PictureFileParent_BulkGetParentsMap(list.Cast<IThumbObject>().ToList<IThumbObject>(), out List<PictureFile> _);
      PictureFileParent selectedAlbum = copyOrMoveToDialog.SelectedTarget;
      // In shortCircuit mode a typed name with no chosen target creates a new album in the default
      // folder, and the tree then highlights it.
      if (shortCircuit && selectedAlbum == null && !string.IsNullOrEmpty(copyOrMoveToDialog.TargetName))
      {
        selectedAlbum = (PictureFileParent) DBInstance.ExecCommand<Album>((CommandWithReturnValue<Album>) new Album_CreateNewInFolder(PictureGroupingHelpers.GetDefaultFolder(), copyOrMoveToDialog.TargetName));
        ActionHandlers.GetApplicationModel().LibraryNavigationModel.Refresh();
        ActionHandlers.GetApplicationModel().LibraryNavigationModel.Set_NewElement((ITreeNode) (selectedAlbum as Album));
      }
      foreach (KeyValuePair<int, List<PictureFile>> keyValuePair in parentsMap)
      {
        PictureFileParent parent = DBInstance.Executor.Obj<PictureFileParent>(keyValuePair.Key);
        // Pictures already in the target are skipped. For example, with A in album 5, B in album 7
        // and target 7, only A is moved and only A's thumbnail is removed.
        if (parent.ObjID != selectedAlbum.ObjID)
        {
          DBInstance.ExecCommand((BaseCommand) new PictureFileParent_MovePictureFiles(selectedAlbum, parentsMap[keyValuePair.Key], parent));
          pictureFileList.AddRange((IEnumerable<PictureFile>) parentsMap[keyValuePair.Key]);
        }
      }
      // Only moved pictures leave the current view, and the tree is then refreshed.
      Messages.Instance.Publish<RemoveThumbnails>(new RemoveThumbnails(pictureFileList.Cast<IThumbObject>().ToList<IThumbObject>()));
      ActionHandlers.GetApplicationModel().LibraryNavigationModel.Refresh();
    }
  }

  internal static void Action_Places_RemoveLocations()
  {
    // Nothing is removed unless the user confirms with OK. Only items not marked deleted are
    // passed on, and a second message reports completion.
    if (MessageBox.Show(Places.You_are_about_to_remove_locations, string.Empty, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
      return;
    IEnumerable<PictureFile> locations = ActionHandlers.GetDataContext().Selection.Where<ThumbInfo>((Func<ThumbInfo, bool>) (x => x.NotDeleted)).Select<ThumbInfo, PictureFile>((Func<ThumbInfo, PictureFile>) (x => x.DBObject as PictureFile));
    DBInstance.ExecCommand((BaseCommand) new Location_Remove(locations));
    int num = (int) MessageBox.Show(Places.Locations_are_removed, string.Empty, MessageBoxButtons.OK);
  }

  internal static void Action_Places_DeleteGPS()
  {
    if (MessageBox.Show(Places.You_are_about_to_delete_GPS, string.Empty, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) != DialogResult.OK)
      return;
    // The GPS and IPTC handlers call the same DeleteGPS with their two flags swapped: (false,
    // true) here and (true, false) below. Each runs only after OK is confirmed.
    LocationCommands.DeleteGPS(ActionHandlers.GetDataContext().Selection.Where<ThumbInfo>((Func<ThumbInfo, bool>) (x => x.NotDeleted)).Select<ThumbInfo, PictureFile>((Func<ThumbInfo, PictureFile>) (x => x.DBObject as PictureFile)).ToList<PictureFile>(), false, true);
  }

  internal static void Action_Places_DeleteIPTC()
  {
    if (MessageBox.Show(Places.You_are_about_to_delete_IPTC, string.Empty, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) != DialogResult.OK)
      return;
    LocationCommands.DeleteGPS(ActionHandlers.GetDataContext().Selection.Where<ThumbInfo>((Func<ThumbInfo, bool>) (x => x.NotDeleted)).Select<ThumbInfo, PictureFile>((Func<ThumbInfo, PictureFile>) (x => x.DBObject as PictureFile)).ToList<PictureFile>(), true, false);
  }

  /// <summary>
  /// The parameterless void signature of the values stored in _parametrizedActions.
  /// </summary>
  private delegate void ActionDelegate();
}
