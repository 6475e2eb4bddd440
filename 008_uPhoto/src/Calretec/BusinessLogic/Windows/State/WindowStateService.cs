using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Calretec.BusinessLogic.Windows.State;
using Calretec.Models;
using Calretec.UI.Controller;
using uCoreServices.Logger;
using uPhoto;
using static uCoreServices.Settings;

namespace Calretec.BusinessLogic.Windows.State
{
    /// <summary>
    /// Keeps the model's window layout state (WindowLayoutState) in step with the saved settings
    /// and the screens: the layout saved at the last close is restored at start, and the screens
    /// are read again whenever the display settings change.
    /// </summary>
    internal sealed class WindowStateService
    {
        internal static readonly WindowStateService Instance = new WindowStateService();

        private bool subscribed;

        /// <summary>
        /// The inverse of what CalvazoViewModel.WindowClosing saves: the FullScreen and Maximized
        /// flags become the normal layout.
        /// </summary>
        internal void EnsureRestored()
        {
            SlideShowWindowState state = ApplicationModel.CurrentModel?.WindowLayoutState;
            if (state == null || ProjectSettings?.MainWindow == null)
                return;
            state.NormalLayout = ProjectSettings.MainWindow.FullScreen ? WindowLayout.Fullscreen
                : ProjectSettings.MainWindow.Maximized ? WindowLayout.Maximized
                : WindowLayout.Normal;
            ReadScreens(state);
        }

        internal void StartSubscriptions()
        {
            if (subscribed)
                return;
            subscribed = true;
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += (_, _) =>
            {
                SlideShowWindowState state = ApplicationModel.CurrentModel?.WindowLayoutState;
                if (state != null)
                    ReadScreens(state);
            };
        }

        /// <summary>The primary screen first, then the first other screen (null with one screen).</summary>
        private static void ReadScreens(SlideShowWindowState state)
        {
            state.FirstScreen = Screen.PrimaryScreen;
            state.SecondScreen = null;
            foreach (Screen screen in Screen.AllScreens)
            {
                if (!screen.Primary)
                {
                    state.SecondScreen = screen;
                    break;
                }
            }
        }
    }
}
