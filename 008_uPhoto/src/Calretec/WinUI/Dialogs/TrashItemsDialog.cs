using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.UI.Xaml;

namespace Calretec.WinUI.Dialogs
{
    /// <summary>What to trash when albums or events are trashed.</summary>
    public enum TrashItemsResult
    {
        Cancel,
        /// <summary>Only the albums and events.</summary>
        Objects,
        /// <summary>The albums and events and their photos.</summary>
        FilesAndObjects
    }

    /// <summary>
    /// Asks whether trashing albums or events also trashes their photos (ShellActions.
    /// Action_HideRemoveObjects). Shown as a task dialog owned by the main window; the theme is
    /// the system's there.
    /// </summary>
    public sealed class TrashItemsDialog
    {
        public Task<TrashItemsResult> ShowAsync(nint owner, ElementTheme theme)
        {
            var objectsButton = new TaskDialogButton(uPhoto.TR.frmMain.Trash_2);
            var filesButton = new TaskDialogButton(uPhoto.TR.frmMain.Trash_3);
            var page = new TaskDialogPage
            {
                Caption = uPhoto.BasicConstant.ProductName,
                Text = uPhoto.TR.frmMain.Trash_1,
                Buttons = { objectsButton, filesButton, TaskDialogButton.Cancel }
            };
            TaskDialogButton answer = TaskDialog.ShowDialog(owner, page);
            TrashItemsResult result = answer == filesButton ? TrashItemsResult.FilesAndObjects
                : answer == objectsButton ? TrashItemsResult.Objects
                : TrashItemsResult.Cancel;
            return Task.FromResult(result);
        }
    }
}
