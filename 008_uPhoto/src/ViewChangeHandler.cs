/*
 * Applies view menu changes in order: redocks panels, sends the row interval to the thumbnails,
 * and refreshes panels for the Places, Within and Keywords layouts. It then syncs face boxes with
 * settings and finally asks for a view options refresh.
 */
using Calretec.BusinessLogic;
using Calretec.Models;
using uCoreServices;

internal static partial class ViewChangeHandler
{
    #region Menu events

    internal static void Menu_ProcessViewChange()
    {
        ViewMenuActions.Panels_DockChange();

        Messages.Instance.Publish(new ThumbnailsSetRowInterval(DialogClosures.GetRowInterval()));

        var thumbnails = ApplicationModel.CurrentModel.GetThumbnailsView();
        // Without a thumbnails view, the layout refresh and the face flag are skipped, but the
        // final message is still published.
        if (thumbnails != null)
        {
            if (ApplicationModel.CurrentModel.ScreenLayout == uPhoto.ScreensLayout.Places ||
                ApplicationModel.CurrentModel.ScreenLayout == uPhoto.ScreensLayout.Within ||
                ApplicationModel.CurrentModel.ScreenLayout == uPhoto.ScreensLayout.Keywords
                )
            {
                RefreshPanels(false);
            }

            thumbnails.ViewModel.DrawFlags.ShowFaces = Settings.ProjectSettings.ViewAndSorting.FaceBoxes;
        }
        Messages.Instance.Publish(new ThumbnailsViewOptionsRefresh());
    }
    #endregion Menu events
}
