using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Calretec.BusinessLogic;
using uCoreServices.Interfaces;
using uPhoto;
using uStorage;
using uStorage.Command;
using uStorage.Data;

// Deleting from the trash for good: the user confirms in TrashDialog (OK removes the items from
// the library, "Delete files" also deletes from disk the files the library drops), then
// Trash_DeleteForever runs.
internal sealed partial class ShellActions
{
    /// <summary>The selected items of the trash (its thumbnails are trash entries).</summary>
    internal void Action_DeleteObjectsReal(List<IThumbObject> selection)
    {
        Action_DeleteObjectsReal(selection.OfType<TrashObject>(), false);
    }

    /// <summary>
    /// Deletes the trash entries for good; wholeTrash tells the user afterwards that the trash is
    /// emptied.
    /// </summary>
    internal void Action_DeleteObjectsReal(IEnumerable<TrashObject> trashObjects, bool wholeTrash)
    {
        List<TrashObject> items = trashObjects.ToList();
        if (items.Count == 0)
        {
            return;
        }

        bool deleteFiles;
        using (var dialog = new TrashDialog())
        {
            DialogResult answer = dialog.Ask(items.Count);
            if (answer != DialogResult.OK && answer != DialogResult.Yes)
            {
                return;
            }
            deleteFiles = answer == DialogResult.Yes;
        }

        int notDeleted = DB.DBInstance.ExecCommand<int>(new Trash_DeleteForever(items, deleteFiles));
        if (notDeleted > 0)
        {
            uCoreServices.Logger.Logger.Append("Trash_DeleteForever: files not deleted from disk " + notDeleted);
        }

        Messages.Instance.Publish(new RemoveThumbnails(items.Cast<IThumbObject>().ToList()));
        AppModel.LibraryNavigationModel.Refresh();

        if (wholeTrash)
        {
            MessageBox.Show(TR.frmMain.Trash_is_emptied, BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
