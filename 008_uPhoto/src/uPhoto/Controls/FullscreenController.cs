using Microsoft.UI.Windowing;

/// <summary>
/// Full screen of the main window (F11 in the thumbnails, Action_Fullscreen): the window's
/// presenter turns to full screen and back.
/// </summary>
internal static class FullscreenController
{
    /// <summary>The main window; set by the window when it opens.</summary>
    internal static Microsoft.UI.Xaml.Window ShellWindow;

    internal static void ResizeOrRestoreShellView()
    {
        AppWindow window = ShellWindow?.AppWindow;
        if (window == null)
        {
            return;
        }

        window.SetPresenter(window.Presenter.Kind == AppWindowPresenterKind.FullScreen ? AppWindowPresenterKind.Overlapped : AppWindowPresenterKind.FullScreen);
    }
}
