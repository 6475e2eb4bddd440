/*
 * Menu actions for safes: delete a safe after authorization, move selected photos into a new or
 * existing safe, take them out again, and edit a safe's title, description and protection. Each
 * action reads the selection from DataContext and runs Safe_* commands through
 * DBInstance.ExecCommand. It then refreshes panels, the tree view, the navigation model and the
 * thumbnails panel. Protect and Unprotect publish RemoveThumbnails, so the panel drops the moved
 * items before the current node is rendered again.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.BusinessLogic;
using Calretec.Models;
using uCoreServices;
using uCoreServices.Interfaces;
using uPhoto.Controls;
using uStorage;
using uStorage.Command;
using uStorage.Data;
using static uStorage.DB;

internal sealed partial class SafeCommands
{
    #region SAFE menu

    /// <summary>
    /// Deletes the first selected safe only when the authorization dialog returns OK. Cancelling
    /// leaves the database and UI unchanged.
    /// </summary>
    internal static void Action_DeleteSafe()
    {
        using (var form = new SafeAuthorizationForm())
        {
            form.Setup(DataContext.Instance.Selection[0].DBObject as Safe, true);

            if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                DBInstance.ExecCommand(new Safe_Delete(DataContext.Instance.Selection[0].DBObject as Safe));
                ViewChangeHandler.RefreshPanels(false);
                CallbackHolder.RefreshTreeView();
            }
        }
    }

    /// <summary>
    /// Takes the selected thumbnails out of the safe that is the currently selected node. It then
    /// rebuilds the tree and navigation model and renders that node again, so the panel shows the
    /// items that remain.
    /// </summary>
    internal static void Action_Unprotect()
    {
        Safe x = DataContext.Instance.CurrentState.SelectedObject as Safe;

        var list = ThumbInfo.ConvertList(DataContext.Instance.Selection);

        // Cast<DbPhysical> throws InvalidCastException if any converted selection item is not a
        // DbPhysical.
        DBInstance.ExecCommand(new Safe_RemoveItems(x, list.Cast<DbPhysical>().ToList()));

        var removeFromThumbnailsMsg = new RemoveThumbnails(list);

        Messages.Instance.Publish(removeFromThumbnailsMsg);

        ThumbnailRotation.ResetNodes();
        CallbackHolder.RefreshTreeView();
        GetModel().LibraryNavigationModel.Refresh();

        // now, move again on the currently selected node to update the Thumbnails panel
        ThumbnailRotation.RefreshThumbnails(ApplicationModel.CurrentModel.GetThumbnailsView(), DataContext.Instance.CurrentState.SelectedObject);
    }

    /// <summary>
    /// Protects selected photos. The dialog is told how many still need protecting, then those
    /// photos go into a new or chosen safe and are removed from the thumbnails panel.
    /// </summary>
    internal static void Action_Protect()
    {
        using (var form = new ProtectPhotosDialog())
        {
            List<DbPhysical> setQList;

            // Loads every already protected item in one read. Except then drops those from the
            // selection and removes duplicates. For example, 5 selected photos with 2 already
            // protected give a count of 3.
            var protectedSetQ = PictureGroupingHelpers.ExecuteRead(new PhysicalItemsProvider(DBInstance.Executor.Safe_GetAllProtected));
            var selectedSetQ = ThumbInfo.ConvertList(DataContext.Instance.Selection).Cast<DbPhysical>().ToList();

            // remove already protected and only protect not protected .
            setQList = selectedSetQ.Except(protectedSetQ).ToList();

            form.Setup(setQList.Count);

            if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (form.IsNewSafe)
                {
                    // The new safe is created first because the visibility and add-items commands
                    // both need the returned object. IsHidden is negated because the command takes
                    // a visibility flag.
                    var newSafe = DBInstance.ExecCommand<Safe>(new Safe_Add(form.Title, form.Description));
                    DBInstance.ExecCommand(new Safe_SetVisibility(newSafe, !form.IsHidden));
                    DBInstance.ExecCommand(new Safe_AddItems(newSafe, setQList));
                    CallbackHolder.RefreshTreeView();
                }
                else
                {
                    DBInstance.ExecCommand(new Safe_AddItems(form.SelectedSafe, setQList));
                }

                // The && makes sure the thumbnail command runs only when the current node is an
                // Event. The panel is redrawn at once only if that command returns true.
                if (DataContext.Instance.CurrentState.SelectedObject is Event &&
                    DBInstance.ExecCommand<bool>(new Event_CheckAndMakeThumbnail(DataContext.Instance.CurrentState.SelectedObject as Event)))
                {
                    ThumbnailRotation.RefreshThumbnails(ApplicationModel.CurrentModel.GetThumbnailsView(), DataContext.Instance.CurrentState.SelectedObject);
                }

                #region Remove the objects from thumbnails panel

                List<int> eventsAffected;
                // Parent ids are read inside a read session. Each id is then resolved, and only
                // the ones that are events get their thumbnail checked again.
                using (new DBSessionRead(DBInstance))
                {
                    eventsAffected = DBInstance.Executor.PictureFileParent_BulkGetParents(setQList);
                }

                foreach (var eventId in eventsAffected)
                {
                    var dbObj = DBInstance.Executor.Obj(eventId);

                    if (dbObj is Event dbEvent)
                    {
                        DBInstance.ExecCommand<bool>(new Event_CheckAndMakeThumbnail(dbEvent));
                    }
                }

                // Clears the remembered last opened event when it is not among the events without
                // protected items.
                if (!DBInstance.Executor.EventSet_EventsWithOutProtected(DBInstance.Executor.EventsSet).Contains(Settings.ProjectSettings.DB.LastOpenedEvent as Event))
                {
                    Settings.ProjectSettings.DB.LastOpenedEvent = null;
                }

                // now remove the thumbnails from the thumbnails panel
                var removeFromThumbnailsMsg = new RemoveThumbnails(setQList.Cast<IThumbObject>().ToList());

                Messages.Instance.Publish(removeFromThumbnailsMsg);

                #endregion Remove the objects from thumbnails panel

                #region Refresh rest of UI

                // Same refresh order as Action_Unprotect: reset the node rotation, the tree, the
                // navigation model, then the current node's thumbnails.
                ThumbnailRotation.ResetNodes();
                CallbackHolder.RefreshTreeView();
                GetModel().LibraryNavigationModel.Refresh();

                // now, move again on the currently selected node to update the Thumbnails panel
                ThumbnailRotation.RefreshThumbnails(ApplicationModel.CurrentModel.GetThumbnailsView(), DataContext.Instance.CurrentState.SelectedObject);

                #endregion Refresh rest of UI
            }
        }
    }

    /// <summary>
    /// A closed safe must pass the password dialog first. Cancelling that dialog ends the edit
    /// before the properties form opens.
    /// </summary>
    internal static void Action_EditSafe()
    {
        var safe = DataContext.Instance.Selection[0].DBObject as Safe;

        if (safe.Status == Safe.SafeStatus.Close)
        {
            // Ask for password first
            using (var formpwd = new SafeAuthorizationForm())
            {
                var list = new List<Safe>();
                list.Add(safe);

                formpwd.Setup(list, true);

                if (formpwd.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
            }
        }

        // ok -> change properties of a safe
        using (var form = new SafePasswordForm())
        {
            form.FillObject(safe);

            if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // CheckProtect is negated when passed, so a checked box sends false for that
                // argument.
                DBInstance.ExecCommand(new Safe_SetProperties(safe, form.TextTitle, form.TextDesc, !form.CheckProtect));

                ViewChangeHandler.RefreshPanels(false);
            }
        }
    }

    #endregion SAFE menu
}
