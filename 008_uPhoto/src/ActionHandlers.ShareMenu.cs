using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using uPhoto;

// Parts of the share menu that ActionHandlers.Action_Share builds.

internal static partial class ThumbnailRotation
{
    /// <summary>A menu item with its text, hint, picture and click.</summary>
    internal static ToolStripMenuItem ActionButtonToolstripMenuItem(string text, object hint, Image image, EventHandler click)
    {
        var item = new ToolStripMenuItem(text, image, click)
        {
            ToolTipText = hint as string,
            DisplayStyle = ToolStripItemDisplayStyle.ImageAndText,
            TextImageRelation = TextImageRelation.ImageBeforeText,
            ImageScaling = ToolStripItemImageScaling.SizeToFit
        };
        return item;
    }
}

internal static partial class ActionHandlers
{
    /// <summary>
    /// A share menu item: e-mail, print and export run their handlers; the others go to the
    /// Windows share.
    /// </summary>
    internal static void ShareMenuItemClick(object sender, EventArgs e)
    {
        string text = (sender as ToolStripItem)?.Text;
        if (text == TR.SharePhotos.Send_by_email)
            ImageActions.Action_EmailImages();
        else if (text == TR.SharePhotos.Print)
            Action_PrintImage();
        else if (text == TR.frmExportPhotos.Export_photos)
            ExportActions.Action_ExportToDisc();
        else if (text == TR.SharePhotos.Set_as_wallpaper)
            Action_WallpaperFillIn();
        else
        {
            // The Windows share of the selection's files from the main window.
            nint window = GetApplicationModel().WindowHandle;
            shareContract.Share(window, ConvertToPictureFileList(GetDataContext().Selection, false).Select(p => uStorage.DB.DBInstance.Executor.Pic_FullFilePath(p)).ToList());
            Calretec.Platform.Windows.DataTransferManagerHelper.ShowShareUIForWindow(window);
        }
    }

    /// <summary>The main window's share: it hands the files over when the share UI asks.</summary>
    private static readonly Calretec.Platform.Windows.ShareContract shareContract = new Calretec.Platform.Windows.ShareContract();
}
