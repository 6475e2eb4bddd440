using Microsoft.UI.Windowing;

/// <summary>
/// Full screen of the main window (F11 in the thumbnails, Action_Fullscreen): the window's
/// presenter turns to full screen and back.
/// </summary>
internal static class FullscreenController
{
    internal static void ResizeOrRestoreShellView()
    {
        // The main window, as MainWindow hands it to its CalvazoViewModel.
        AppWindow window = (Calretec.Models.ApplicationModel.CurrentModel?.MainViewModel?.Window as Microsoft.UI.Xaml.Window)?.AppWindow;
        if (window == null)
        {
            return;
        }

        window.SetPresenter(window.Presenter.Kind == AppWindowPresenterKind.FullScreen ? AppWindowPresenterKind.Overlapped : AppWindowPresenterKind.FullScreen);
    }
}
