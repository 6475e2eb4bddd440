/*
 * Drives the main window's lifetime against the shared ApplicationModel. When the window loads,
 * InitializeWindow sets up the menus and resources, builds the four-panel shell through
 * BuildShell, and calls LoadLibrary if the database is already loaded. LoadLibrary runs at most
 * once and enables the interactive parts of the UI, such as the search box and toolbar.
 * WindowClosing stops background jobs and engines, writes window and tree layout back to the
 * project settings, and finally marks the model closed. WndProc passes selected window messages on
 * to the editor and device handlers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Graphics.Canvas;
using Calretec.BusinessLogic;
using Calretec.BusinessLogic.FileImporter;
using Calretec.BusinessLogic.GeoApi;
using Calretec.BusinessLogic.Models;
using Calretec.BusinessLogic.OrthoView;
using Calretec.Models;
using Calretec.Platform.Win;
using Calretec.UI.ApplicationInitializer;
using Calretec.WinUI;
using Calretec.WinUI.LibraryNavigation;
using uCoreServices;
using uCoreServices.Interfaces;
using uCoreServices.Jobs;
using uCoreServices.Logger;
using static uCoreServices.Settings;
using uPhoto;
using uStorage;
using uStorage.Data;
using GridLength = Microsoft.UI.Xaml.GridLength;
using Visibility = System.Windows.Visibility;

namespace Calvazo
{
    public partial class CalvazoViewModel : ObservableObject
    {
        public IMainWindow Window;

        /// <summary>
        /// Guards LoadLibrary so that it runs only once per view model.
        /// </summary>
        private bool _isLibraryLoaded;

        /// <summary>
        /// The toolkit generates a WinUiVisibility property from this field that raises change
        /// notifications. It stays Collapsed until InitializeWindow has built the shell.
        /// </summary>
        [ObservableProperty]
        private Visibility _winUiVisibility = Visibility.Collapsed;

        /// <summary>
        /// This reference is captured when the view model is constructed, so
        /// ApplicationModel.CurrentModel must already be assigned by then. Other members read
        /// CurrentModel directly each time.
        /// </summary>
        private ApplicationModel _model = ApplicationModel.CurrentModel;

        public CalvazoViewModel()
        {
        }

        public void WindowLoaded()
        {
            InitializeWindow();
        }

        /// <summary>
        /// The order of steps matters here. The job manager begins shutting down before the close
        /// job is queued, and shutdown flags are raised before the engines are stopped. Layout is
        /// saved while the toolbar and navigation view still exist. IsClosed is set near the end,
        /// so RunOnUiThread keeps working until then.
        /// </summary>
        public void WindowClosing()
        {
            JobManager.Instance.BeginShutdown();
            Logger.Append(StringLookup.ect(1614658610));
            JobManager.Instance.Start(new CloseCalretecJob());
            _model.IsShuttingDown = true;
            ImportScopeMini.GlobalAbort = true;
            DataContext.Instance.StateChangedEvent -= AlbumSourceRegistry.OnStateChanged;

            // Each open editor window is sent the same message. SendMessage waits for each window
            // to handle it before moving on.
            foreach (nint handle in EditCommandHandler.EditorWindows)
            {
                EditCommandHandler.SendMessage(handle, 1063u, 0u, 0);
            }

            ApplicationModel.CurrentModel.FaceDetector.Pause();
            ApplicationModel.CurrentModel.FaceDetector.Stop(false);
            GeoEngine.Pause();
            GeoEngine.Stop();
            // Blocks the calling thread for 100 ms after the face and geo engines are told to
            // stop.
            Task.Delay(100).Wait();

            if (ThumbnailPipeline.LiveAlbumUpdater != null)
                ThumbnailPipeline.LiveAlbumUpdater.Stop();
            if (ThumbnailPipeline.ScheduledScan != null)
                ThumbnailPipeline.ScheduledScan.Stop();

            // Both flags are derived from the same NormalLayout value, so at most one of them is
            // saved as true.
            uCoreServices.Settings.ProjectSettings.MainWindow.FullScreen = _model.WindowLayoutState.NormalLayout == WindowLayout.Fullscreen;
            uCoreServices.Settings.ProjectSettings.MainWindow.Maximized = _model.WindowLayoutState.NormalLayout == WindowLayout.Maximized;
            uCoreServices.Settings.ProjectSettings.MainWindow.KeywordsPanel = _model.Toolbar.ViewModel.Keywords;
            uCoreServices.Settings.ProjectSettings.MainWindow.InfoPanel = _model.Toolbar.ViewModel.InfoPanel;
            uCoreServices.Settings.ProjectSettings.ThumbViewer.Slideshow_Delay = DataContext.Instance.Slideshow_Delay;
            // The setting stores collapsed state, so it is the negation of the node being
            // expanded.
            uCoreServices.Settings.ProjectSettings.TreePanel.MediaTypesIsCollapsed = !ApplicationModel.CurrentModel.LibraryNavigationModel.IsNodeExpanded(_model.NodeStore.lib_MEDIATYPES);
            // Each expanded VirtualFolderNode is mapped to a key through SelectFolderKey, and
            // duplicate keys are removed before saving.
            uCoreServices.Settings.ProjectSettings.TreePanel.ExpandedFolders = ApplicationModel.CurrentModel.LibraryNavigationModel.GetExpandedNodes()
                .OfType<VirtualFolderNode>()
                .Select(SelectFolderKey)
                .Distinct()
                .ToList();

            // When the navigation view was never built, the previously saved ExpandedKeys are left
            // unchanged.
            if (ApplicationModel.CurrentModel.LibraryNavigation != null)
            {
                uCoreServices.Settings.ProjectSettings.TreePanel.ExpandedKeys = ApplicationModel.CurrentModel.LibraryNavigation.GetExpandedFolderKeys();
            }

            // Unless the settings keep safes unlocked, ApplySafe is run on every safe in the
            // database before exit.
            if (!uCoreServices.Settings.ProjectSettings.Protection.UnlockedSafes)
            {
                DB.DBInstance.Executor.Safes.ForEach(ApplySafe);
            }

            // StopAsync is not awaited, so closing continues while the scheduler stops.
            Calretec.BusinessLogic.TaskScheduler.TaskScheduler.Instance.StopAsync();
            _model.IsClosed = true;
            uPhoto.Controls.ThumbnailsProvider.GetInstance().ReleaseAll();
            Logger.Append(StringLookup.ect(1614658779));
        }

        /// <summary>
        /// BuildShell runs after the menus are set up, because it translates the navigation menu
        /// strip using Menu_Form_Map. Everything after BuildShell can rely on Frame and Toolbar
        /// existing.
        /// </summary>
        internal void InitializeWindow()
        {
            IconCatalog.edo().ToString();
            ApplicationModel.CurrentModel.ImportModel = new ShellActions();
            ApplicationModel.CurrentModel.WindowHandle = Window.Handle;
            ThemeLoader.Load();
            Calretec.UI.Controller.Menu.Init_Menu_Main();
            Calretec.UI.Controller.Menu.Init_Menu_View();
            Calretec.UI.Controller.Menu.Init_Menu_Albums_or_EventGroup();
            WinFormsBridge.resx_Icons_2 = IconProvider.GetResources();
            WinFormsBridge.resx_Icons_3 = IconSetLoader.GetResources();
            WinFormsBridge.resxContextItems = ContextItemsProvider.GetResources();
            BuildShell();
            InstanceExecutor.DefaultBuildFolderCover = ShellActions.BuildFolderCover;
            InstanceExecutor.DefaultBuildVirtualFolderCover = ShellActions.BuildVirtualFolderCover;
            DialogClosures.InitShellSubscriptions();
            KeywordPanelHelpers.InitKeywordPanel();
            uPhoto.Controls.ThumbnailLoader.Preload(new List<IThumbObject>(), null);

            // A saved width of zero or less is treated as unset. In that case 200 is written back
            // to the settings and used as the right panel's width.
            if (uCoreServices.Settings.ProjectSettings.InfoPanel.Width > 0)
            {
                ApplicationModel.CurrentModel.Frame.Model.RightPanelWidth = new GridLength(uCoreServices.Settings.ProjectSettings.InfoPanel.Width);
            }
            else
            {
                uCoreServices.Settings.ProjectSettings.InfoPanel.Width = 200;
                ApplicationModel.CurrentModel.Frame.Model.RightPanelWidth = new GridLength(200);
            }

            ApplicationModel.CurrentModel.Toolbar.ViewModel.ShowHideInfoPanel(uCoreServices.Settings.ProjectSettings.MainWindow.InfoPanel);
            WinUiVisibility = Visibility.Visible;
            NotificationHub.Start();
            JobStateSubscriber.Init();
            UiResources.Load(CanvasDevice.GetSharedDevice());
            ScreenHolders.InitOpenAndBack();

            // If the database is not loaded yet, the library is not loaded here. The guard flag
            // makes a later call to LoadLibrary safe.
            if (DB.IsLoaded)
            {
                LoadLibrary();
            }
        }

        internal void LoadLibrary()
        {
            // The flag is set before any work is done, so a repeated call returns at once, even if
            // an earlier call failed partway through.
            if (_isLibraryLoaded)
                return;
            _isLibraryLoaded = true;

            ThumbnailRotation.SubscribeFileUpdates();
            NavigationSubscriber.Init();
            // The stopwatch times only the tree refresh, and the elapsed milliseconds are logged.
            Stopwatch stopwatch = Stopwatch.StartNew();
            CallbackHolder.RefreshTreeView();
            Logger.Append($"{StringLookup.ect(1614658788)}{stopwatch.ElapsedMilliseconds}{StringLookup.ect(1614658701)}");
            CallbackHolder.RestoreExpandedNodes();
            CollectionFontCache.WatchNavigationTree(ApplicationModel.CurrentModel.LibraryNavigationView);
            ApplicationModel.CurrentModel.Toolbar.ViewModel.ShowHideTreeview(true);
            // After the first load, the library opens on the years view.
            AlbumSourceRegistry.Navigate(new uState(ApplicationModel.CurrentModel.YearsNode));
            ApplicationModel.CurrentModel.Toolbar.ViewModel.ShowHideKeywords(uCoreServices.Settings.ProjectSettings.MainWindow.KeywordsPanel);
            // BuildShell creates the toolbar disabled, and it is only enabled here, once the
            // library is ready.
            ApplicationModel.CurrentModel.Navigation.SearchBox.IsEnabled = true;
            ApplicationModel.CurrentModel.Toolbar.IsEnabled = true;
            ApplicationModel.CurrentModel.Frame.SetLibraryLoaded();
            ThumbnailPipeline.StartJobs();
            PersonFaceIndex.Load();
            Calretec.BusinessLogic.TaskScheduler.TaskScheduler.Instance.Start();
            // Face recognition is started on the thread pool and is not awaited.
            Task.Run(BackgroundWorker2.StartFaceRecognition);
        }

        /// <summary>
        /// Frame is created first so that a load error and the database protected mode can be shown
        /// before the other panels exist. The navigation bar, toolbar and library view are then
        /// built and placed into MainShell, which is handed to the window. Window must be set
        /// before this runs.
        /// </summary>
        internal void BuildShell()
        {
            DeviceEventSubscriptions.Subscribe();
            OrthoTile.Init();

            ApplicationModel.CurrentModel.Frame = new AnimatedHost();
            ApplicationModel.CurrentModel.Frame.RetryLoadRequested += ApplicationInitializer.RetryLoad;

            // A non-null LoadError puts the frame into its failed state. The frame's retry request
            // is routed to ApplicationInitializer.RetryLoad.
            string loadError = ApplicationInitializer.LoadError;
            if (loadError != null)
            {
                ApplicationModel.CurrentModel.Frame.SetLibraryLoadFailed(loadError);
            }

            // Picks up a protected mode that was entered before the frame existed, since
            // notifications that arrived earlier had no frame to update.
            ApplicationModel.CurrentModel.UpdateDatabaseStatus();

            ApplicationModel.CurrentModel.Navigation = new NavigationBar();
            ApplicationModel.CurrentModel.Navigation.MenuStrip.Translate(TR.GetTemplate(TR.CurrentLang, StringLookup.ect(1614658715)), ApplicationModel.CurrentModel.Menu_Form_Map);

            ApplicationModel.CurrentModel.Toolbar = new Toolbar();
            ApplicationModel.CurrentModel.Toolbar.IsEnabled = false;
            ApplicationModel.CurrentModel.Toolbar.ViewModel.Translate();

            ApplicationModel.CurrentModel.LibraryNavigationView = new LibraryNavigationView();
            // The model's navigation interface and the view's ViewModel are the same object.
            ApplicationModel.CurrentModel.LibraryNavigationModel = ApplicationModel.CurrentModel.LibraryNavigationView.ViewModel;
            ApplicationModel.CurrentModel.LibraryNavigationView.NodeActivated += OnNodeActivated;

            ApplicationModel.CurrentModel.MainShell = new MainShell();
            ApplicationModel.CurrentModel.MainShell.SetTopbar(ApplicationModel.CurrentModel.Navigation);
            ApplicationModel.CurrentModel.MainShell.SetToolbar(ApplicationModel.CurrentModel.Toolbar);
            ApplicationModel.CurrentModel.MainShell.SetCenterContent(ApplicationModel.CurrentModel.Frame);
            ApplicationModel.CurrentModel.MainShell.SetLeftPanel(ApplicationModel.CurrentModel.LibraryNavigationView);

            Window.SetShellArea(ApplicationModel.CurrentModel.MainShell);
        }

        internal void ResetVisibility()
        {
            WinUiVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Always returns zero and leaves handled unchanged, so the window continues its default
        /// handling of every message.
        /// </summary>
        public nint WndProc(nint hwnd, int msg, nint wParam, nint lParam, ref bool handled)
        {
            HandleMessage(hwnd, msg, wParam, lParam, ref handled);
            return IntPtr.Zero;
        }

        /// <summary>
        /// Each message is wrapped in a WinForms Message so the editor handlers receive the usual
        /// type. The checks are independent, and each matching message number triggers its own
        /// handler.
        /// </summary>
        private nint HandleMessage(nint hwnd, int msg, nint wParam, nint lParam, ref bool handled)
        {
            System.Windows.Forms.Message message = new System.Windows.Forms.Message
            {
                HWnd = hwnd,
                LParam = lParam,
                WParam = wParam,
                Msg = msg
            };

            if (msg == PlatformInvoke.WM_USER + 33)
            {
                EditCommandHandler.OnEditorOpened(message);
            }
            if (msg == PlatformInvoke.WM_USER + 35)
            {
                EditCommandHandler.OnEditorClosed(message);
            }
            if (msg == 1126)
            {
                NavigationSubscriber.OnDevicesChanged();
            }
            return IntPtr.Zero;
        }
    }
}
