/*
 * Runs shell commands against the library database. The SmugMug action collects pictures from the
 * current selection, lets the user confirm in an upload form, creates the web album record,
 * navigates to it and queues the upload task. Emptying the trash reads every trash object and
 * deletes them permanently. Hiding or removing moves the selection to the trash by its kind and
 * then refreshes calendars, navigation and thumbnails. It is guarded by the model's
 * IsRefreshPending flag so that overlapping calls return at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using uStorage;
using uPhoto;
using uCoreServices.Interfaces;
using uCoreServices;
using uStorage.Data;
using uStorage.Command;
using Calretec.BusinessLogic;
using Calretec.Models;
using uPhoto.Controls;
using System.IO;
using Smugger;
using Calretec.WinUI.Dialogs; // TrashItemsDialog.ShowAsync

internal sealed partial class ShellActions
{
    internal ApplicationModel AppModel = ApplicationModel.CurrentModel;

    #region Action_SmugmugImages

    /// <summary>
    /// If no SmugMug account exists, the user is offered account setup. Whatever the answer, the
    /// loop below looks up the account again and quits if there still is none.
    /// </summary>
    async internal void Action_SmugmugImages()
    {
        var smugmugAccount = DB.DBInstance.Executor.WebAccounts_Get().FirstOrDefault(x => x is WebAccountSmugmug) as WebAccountSmugmug;
        if (smugmugAccount == null)
        {
            var b = MessageBox.Show(TR.frmMain.Do_you_want_to_set_up_Calretec_SmugMug, BasicConstant.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Information);

            if (b == DialogResult.Yes)
            {
                await ActionHandlers.Action_Settings(uPhoto.Settings.SettingTypeEnum.Accounts, uPhoto.Settings.AccountType.SmugMug);
            }
        }

        // The loop repeats only when the user cancels the upload form to open settings. Each pass
        // rebuilds the task from the selection as it is then.
        while (true)
        {
            smugmugAccount = DB.DBInstance.Executor.WebAccounts_Get().FirstOrDefault(x => x is WebAccountSmugmug) as WebAccountSmugmug;
            if (smugmugAccount == null)
            {
                return;
            }

            TaskSmugMugShare t = new TaskSmugMugShare();

            var selection = ThumbInfo.ConvertList(DataContext.Instance.Selection);
            SelectionDescriptor selectionDescriptor = SelectionDescriptor.Create(selection);
            string albName = string.Empty;
            PictureFile podklad = null;
            string flickAlbumName = string.Empty;
            List<PictureFile> pictures;

            // For album, event and live album selections only selection[0] is used as the source
            // parent. Its pictures and cover are loaded, and its name becomes the web album name.
            if (selectionDescriptor.allAlbums || selectionDescriptor.allEvents || selectionDescriptor.allLiveAlbums)
            {
                var _parent = selection[0] as PictureFileParent;

                pictures = PictureGroupingHelpers.Execute(new PictureFileLoader(DB.DBInstance.Executor.PictureFileParent_GetPictures), _parent);
                int podId = _parent.GetCoverFileId();
                podklad = (PictureFile)PictureGroupingHelpers.Execute(new DbBaseFactory(DB.DBInstance.Executor.Obj), podId);
                flickAlbumName = _parent.Name;
            }
            else if (selectionDescriptor.allSmartAlbums)
            {
                var _parent = selection[0] as SmartAlbum;
                flickAlbumName = _parent.Name;

                // albName is set only in this branch, so only smart albums pass a description to
                // the new web album.
                albName = _parent.GetDescription();
                pictures = PictureGroupingHelpers.Execute(new SmartAlbumPictureLoader(DB.DBInstance.Executor.SmartAlbum_GetPictures), _parent);
                int podId = _parent.GetCoverFileId();
                podklad = (PictureFile)PictureGroupingHelpers.Execute(new DbBaseFactory(DB.DBInstance.Executor.Obj), podId);
            }
            else if (selectionDescriptor.allPics)
            {
                // For a plain picture selection there is no cover. The album name comes from the
                // first parent of the first picture, read inside a read session.
                pictures = selection.Select(x => x as PictureFile).ToList();

                using (DBSessionRead s = new DBSessionRead(DB.DBInstance))
                {
                    flickAlbumName = (DB.DBInstance.Executor.PictureFile_GetParents(pictures[0]).First() as PictureFileParent).Name;
                }
            }
            else
            {
                // Mixed or other selections end the action without a message.
                return;
            }

            // The flag is computed before filtering. For example, 5 pictures with 2 unsupported
            // set it to true and leave 3 to upload.
            t.IncompatibleFormatsPresent = pictures.Where(x => !x.PictureFormat.IsSupportedByGUI).Count() > 0;
            pictures = pictures.Where(x => x.PictureFormat.IsSupportedByGUI).ToList();

            if (pictures.Count == 0)
            {
                MessageBox.Show(TR.frmMain.There_are_no_existing_files_of_proper_formats, BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            t.PicturesToUpload = pictures.Select(x => x.ObjID).ToList();
            // AllPictures gets its own list copy of the upload ids.
            t.AllPictures = t.PicturesToUpload.ToList();

            t.FlickAlbumName = flickAlbumName;

            t.Privacy = FlickrUploadPrivacy.Public;
            t.Resize = FlickrUploadResize.AsIs;

            SmugMugUploadForm d = new SmugMugUploadForm();
            d.Init(t, smugmugAccount);

            // A plain cancel ends the action. A cancel that asked for settings opens the account
            // settings and starts the loop again.
            if (d.ShowDialog() == DialogResult.Cancel)
            {
                if (!d.IsSettingsRequested())
                {
                    return;
                }

                await ActionHandlers.Action_Settings(uPhoto.Settings.SettingTypeEnum.Accounts, uPhoto.Settings.AccountType.SmugMug);
                continue;
            }

            // A new album record is created and only its id is kept. Each later GetAlbum call
            // fetches the album through the executor.
            t.WebAlbumId = DB.DBInstance.ExecCommand<SmugMugAlbum>(new SmugMugAlbum_CreateNew(t.FlickAlbumName)).ObjID;
            t.GetAlbum(DB.DBInstance.Executor).Privacy = t.Privacy;
            t.GetAlbum(DB.DBInstance.Executor).Resize = t.Resize;
            t.GetAlbum(DB.DBInstance.Executor).Task = t;
            t.GetAlbum(DB.DBInstance.Executor).UserFullname = smugmugAccount.FullName;
            t.GetAlbum(DB.DBInstance.Executor).UserScreenname = smugmugAccount.Username;

            // The filtered pictures are attached to the new album. Description and cover are added
            // only when the chosen branch produced them.
            DB.DBInstance.ExecCommand(new PictureFileParent_AddPictureFiles(t.GetAlbum(DB.DBInstance.Executor), pictures));

            if (!string.IsNullOrEmpty(albName))
            {
                DB.DBInstance.ExecCommand(new DbPhysical_SetDescription(t.GetAlbum(DB.DBInstance.Executor), albName));
            }

            if (podklad != null)
            {
                DB.DBInstance.ExecCommand(new PictureFileParent_SetCover(t.GetAlbum(DB.DBInstance.Executor), podklad));
            }

            // The UI is pointed at the new album and the SmugMug albums node before the task is
            // queued, and queuing is the last step.
            AlbumSourceRegistry.Navigate(new uState(t.GetAlbum(DB.DBInstance.Executor)));
            AppModel.LibraryNavigationModel.Selection_SetByNode(AppModel.NodeStore.lib_SmugMugAlbumsSet);
            AppModel.LibraryNavigationModel.Refresh();

            DB.DBInstance.Executor.Tasks_Enqueue(t);
            return;
        }
    }

    #endregion
    #region Action_EmptyTrash

    /// <summary>
    /// Trash objects are read inside a read session. An empty trash only refreshes navigation and
    /// reports that it is emptied.
    /// </summary>
    internal void Action_EmptyTrash()
    {
        IEnumerable<TrashObject> trashs;

        using (DBSessionRead s = new DBSessionRead(DB.DBInstance))
            trashs = DB.DBInstance.Executor.Trash_GetAllTrashObjects();

        if (trashs.Count() == 0)
        {
            ApplicationModel.CurrentModel.LibraryNavigationModel.Refresh();
            MessageBox.Show(TR.frmMain.Trash_is_emptied, BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        // Deletion is permanent, and the picture size cache is dropped afterwards.
        Action_DeleteObjectsReal(trashs, true);
        CallbackHolder.DropVariousPictureSizesCache();
    }

    #endregion
    internal ShellActions()
    {
        Messages.Instance.Observe<ContextSelectionChanged>()
                 .ObserveOnUI()
                 .Subscribe(_ => { }); //do nothing, just for possible GUI refresh
    }

    #region Action_HideRemoveObjects

    /// <summary>
    /// Only one call runs at a time. The flag is set before the dialog await and cleared in
    /// finally, so a second call made during the dialog returns at once.
    /// </summary>
    async internal Task Action_HideRemoveObjects(List<IThumbObject> selection, bool doRemove)
    {
        if (AppModel.IsRefreshPending)
        {
            return;
        }

        AppModel.IsRefreshPending = true;
        try
        {
            // When the trash node is shown, the selection is deleted permanently and the refresh
            // steps below are skipped.
            if (ReferenceEquals(DataContext.Instance.CurrentState.SelectedObject, AppModel.TrashNode))
            {
                Action_DeleteObjectsReal(selection);
                return;
            }

            // Stays null when the current view is not a picture parent; files are then moved to
            // the trash without a parent.
            PictureFileParent pictFileParent = null;
            if (DataContext.Instance.CurrentState.SelectedObject is PictureFileParent)
            {
                pictFileParent = DataContext.Instance.CurrentState.SelectedObject as PictureFileParent;
            }

            // Nothing is trashed from a live album.
            if (pictFileParent is LiveAlbum)
            {
                return;
            }

            SelectionDescriptor selDes = SelectionDescriptor.Create(selection);
            if (selDes.allPics || selDes.allVideos || selDes.allPicsAndVideos)
            {
                DB.DBInstance.ExecCommand(new DbPhysical_MoveToTrashMultipleFiles(selection.Select(x => x as PictureFile).ToList(), pictFileParent));
            }
            else if (selDes.allSafes)
            {
                // Only a single safe is deleted, and its thumbnails are not removed. With several
                // safes nothing is deleted, but the refresh steps still run.
                if (selection.Count == 1)
                {
                    SafeCommands.Action_DeleteSafe();
                    doRemove = false;
                }
            }
            else if (selDes.allPersons)
            {
                // Whether thumbnails are removed follows the result of deleting the persons.
                doRemove = ActionHandlers.Action_DeletePersonFrom(selection);
            }
            else
            {
                if (selDes.albumsCount > 0 || selDes.eventsCount > 0)
                {
                    // Cancel leaves everything unchanged. FilesAndObjects also trashes every
                    // picture inside each selected album or event before the objects themselves.
                    // Any other result trashes only the objects.
                    TrashItemsResult res = await new TrashItemsDialog()
                        .ShowAsync(AppModel.WindowHandle, ((Microsoft.UI.Xaml.FrameworkElement)AppModel.MainShell).ActualTheme);
                    switch (res)
                    {
                        case TrashItemsResult.Cancel:
                            return;
                        case TrashItemsResult.FilesAndObjects:
                            foreach (var o in selection.Where(x => (x is PictureFileParent)))
                            {
                                List<PictureFile> allPictures;
                                using (DBSessionRead s = new DBSessionRead(DB.DBInstance))
                                {
                                    allPictures = DB.DBInstance.Executor.PictureFileParent_GetPictures(o as PictureFileParent);
                                }
                                DB.DBInstance.ExecCommand(new DbPhysical_MoveToTrashMultipleFiles(allPictures, o as PictureFileParent));
                            }
                            break;
                    }
                }

                // Every selected object, albums and events included, is moved to the trash one by
                // one here.
                foreach (var o in selection.ToList())
                {
                    DB.DBInstance.ExecCommand(new DbPhysical_MoveToTrash(o as DbPhysical));
                }
            }

            // Thumbnails are removed from the view only when doRemove is still set after the
            // branch above.
            if (doRemove)
            {
                Messages.Instance.Publish(new RemoveThumbnails(selection));
            }

            // The picture size cache is dropped, calendar albums are rebuilt and navigation is
            // refreshed. A selected event then has its thumbnail checked, and the picture view is
            // refreshed last.
            ThumbnailRotation.SelectionContentsChanged();
            CallbackHolder.DropVariousPictureSizesCache();
            DB.DBInstance.Executor.Calendar_BuildAlbums(null);
            ApplicationModel.CurrentModel.LibraryNavigationModel.Refresh();

            if (DataContext.Instance.CurrentState.SelectedObject is Event)
                DB.DBInstance.ExecCommand(
                    new Event_CheckAndMakeThumbnail(DataContext.Instance.CurrentState.SelectedObject as Event)
                );

            ThumbnailRotation.RefreshPictureGUI2(DataContext.Instance.CurrentState.SelectedObject, null);
        }
        finally
        {
            AppModel.IsRefreshPending = false;
        }
    }

    #endregion
}
