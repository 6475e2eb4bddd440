/*
 * Holds the shared state of the running application in one object that is reached through the
 * static CurrentModel field. That state covers the library tree nodes, the menus, the thumbnail
 * caches, the shell panels and the window flags. The static constructor subscribes to the
 * database's protected-mode events, and each event hops onto the UI dispatcher to refresh the
 * center frame's database-unavailable display. RunOnUiThread and the protected-mode notifications
 * both depend on the static DispatcherQueue. RunOnUiThread needs it assigned before any call,
 * while a notification that arrives without a queue is simply dropped. Once IsClosed is set, both
 * UI paths stop doing work.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Forms;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.Win32;
using Calretec.BusinessLogic;
using Calretec.BusinessLogic.FaceEngine;
using Calretec.BusinessLogic.GeoApi;
using Calretec.BusinessLogic.Import;
using Calretec.BusinessLogic.Models;
using Calretec.BusinessLogic.OrthoView;
using Calretec.BusinessLogic.TaskScheduler;
using Calretec.Platform.Win;
using Calretec.Services;
using Calretec.UI;
using Calretec.WinUI;
using Calretec.WinUI.LibraryNavigation;
using Calretec.WinUI.LibraryManage;
using Calretec.UI.TopBar;
using Calretec.WinUI.ViewModels;
using uCoreServices;
using uCoreServices.Delegates;
using uCoreServices.Interfaces;
using uCoreServices.Jobs;
using uCoreServices.Logger;
using static uCoreServices.Settings;
using uCoreServices.TreeView;
using uPhoto;
using uPhoto.Controls;
using uStorage;
using uStorage.Data;
using uStorage.Data.Albums;
using Size = System.Drawing.Size;

namespace Calretec.Models
{
    public partial class ApplicationModel
    {
        /// <summary>
        /// Static handlers read this field, so it is reached through the type rather than through
        /// an instance. NotifyProtectedModeChanged tolerates it being null, but InfoPanelViewModel
        /// dereferences it, and also Frame and InfoPanel, without checks.
        /// </summary>
        public static ApplicationModel CurrentModel;
        /// <summary>
        /// The views that take the keys a slideshow window previews (SlideShowHost).
        /// </summary>
        public ViewPort m_ViewPort = new ViewPort();
        /// <summary>
        /// This is the UI dispatcher that cross-thread work is marshalled onto.
        /// NotifyProtectedModeChanged returns early while it is null. RunOnUiThread reads
        /// HasThreadAccess on it directly, so it must be set before that method is first called.
        /// </summary>
        public static Microsoft.UI.Dispatching.DispatcherQueue DispatcherQueue;

        /// <summary>
        /// These are the library tree nodes. ResetPlaceNode copies MapNode into ActivePlaceNode,
        /// and CalvazoViewModel navigates to YearsNode on first library load.
        /// </summary>
        internal Node_Faces                   FacesNode;
        internal Node_Faces_Unnamed           UnnamedFacesNode;
        internal Node_Import                  ImportNode;
        internal Node_Photos_ByHolidays       HolidayPhotosNode;
        internal Node_Photos_ByDays           DayPhotosNode;
        internal Node_Photos                  PhotosNode;
        internal Node_Years                   YearsNode;
        internal Node_Months                  MonthsNode;
        internal Node_Duplicates              DuplicatesNode;
        internal Node_Timeline                TimelineNode;
        internal Node_SearchResult            SearchResultNode;
        internal Node_KeywordsResult          KeywordsResultNode;
        internal Node_Home                    HomeNode;
        internal Node_Events                  EventsNode;
        internal Node_Favorites               FavoritesNode;
        internal Node_Protected               ProtectedNode;
        internal Node_Last12                  Last12Node;
        internal Node_LastImport              LastImportNode;
        internal Node_ImportProgress          ImportProgressNode;
        internal Node_ImportBrowser           ImportBrowserNode;
        internal Node_Tagged                  TaggedNode;
        internal Node_Trash                   TrashNode;
        internal Node_HDR                     HdrNode;
        internal Node_Panoramas               PanoramasNode;
        internal Node_Portrait                PortraitNode;
        internal Node_Videos                  VideosNode;
        internal Node_Selfies                 SelfiesNode;
        internal Node_LongExposure            LongExposureNode;
        internal Node_Screenshots             ScreenshotsNode;
        internal Node_Instagram               InstagramNode;
        internal Node_RAW                     RawNode;
        internal Node_Google                  GoogleNode;
        internal Node_Flickr                  FlickrNode;
        internal Node_SmugMug                 SmugMugNode;
        internal Node_Map                     MapNode;
        internal Node_Photos_ByPlaces         PlacePhotosNode;
        internal Node_Info                    InfoNode;

        /// <summary>
        /// CalvazoViewModel reads lib_MEDIATYPES from here when it saves whether the media-types
        /// branch was collapsed.
        /// </summary>
        internal PersistentNodes              NodeStore;

        internal TopBar_Desc                  TopBarDescription;

        internal List<IThumbObject>           ThumbObjects;
        internal List<ThumbInfo>              ThumbInfos;
        internal ThumbInfo                    CurrentThumb;
        internal bool                         IsRefreshPending;
        internal Size                         ViewSize;
        internal List<string>                 SelectedPaths;
        internal Safe                         CurrentSafe;
        internal InfoPanelType                InfoPanelKind;
        internal int                          DisplayMode;
        internal bool                         IsInitialized;

        /// <summary>
        /// BuildShell passes this map to the navigation bar's menu strip when translating it.
        /// </summary>
        public Dictionary<string, ContextMenuDesc>    Menu_Form_Map;

        internal Dictionary<string, ContextMenuDesc>  ContextMenuMap;
        internal ContextMenuStrip                     ContextMenu;
        internal ToolStripMenuItem                    ContextMenuItem;

        // The view context menu (Menu.Init_Menu_View), and the click handlers of the menu leaves.
        internal Dictionary<string, ContextMenuDesc>  Menu_View_Map;
        internal ContextMenuStrip                     Menu;
        internal EventHandler                         Menu_Eventhandler;
        /// <summary>
        /// Starts out pointing at the shared menu click handler.
        /// </summary>
        internal EventHandler                         Menu_AlbumFlyout_CallingObject_Eventhandler = Calretec.UI.Controller.MenuHandlers.Menu_Click;
        internal bool                                 ScrollPanels;

        internal SlideShowWindowState                 WindowLayoutState;
        internal ExifPropertiesForm                   ScreenState;
        internal ScreensLayout                        ScreenLayout;
        internal bool                                 IsSuspended;
        /// <summary>
        /// Both flags are volatile because other threads read them. WindowClosing sets
        /// IsShuttingDown early and IsClosed last, and once IsClosed is true, UpdateDatabaseStatus
        /// and RunOnUiThread return without doing anything.
        /// </summary>
        internal volatile bool                        IsShuttingDown;
        internal volatile bool                        IsClosed;
        internal bool                                 IsUpdatePending;

        internal ILibraryNavigation                   LibraryNavigationModel;

        public DispatcherQueueController              DispatcherQueueController;
        internal ShellActions                         ImportModel;

        internal Panel                                HostPanel;
        internal bool                                 IsLayoutDirty;
        internal float                                ScaleX;
        internal float                                ScaleY;

        internal DuplicatesModel                      DuplicateFinder;

        internal Dictionary<object, IndexHolder>      ObjectHandlers;

        internal Delegate_ImportFiles                 ImportFilesHandler;

        public  Version OSVersion;
        public  bool    RAWCodecsInstalled;
        public  bool    RAWExtensionInstalled;
        public  bool    HEICExtensionInstalled;
        public  bool    AVIFExtensionInstalled;

        internal bool                       IsCodecCheckDone;
        internal List<PictureFile>          PendingPictures;
        internal bool                       IsPendingRefresh;
        internal ResizeRequest              ViewSessionState;
        internal FileExportQuestionForm.FileExportChoice ThemeState;
        internal PictureFile                CurrentPicture;
        internal ThumbInfo                  HoveredThumb;
        internal Dictionary<int, string>    FolderNames;
        /// <summary>
        /// Each entry pairs an int with a Bitmap that the cache owns, and ClearCache disposes those
        /// bitmaps.
        /// </summary>
        internal Dictionary<ITreeNode,      Tuple<int, Bitmap>> NodeThumbCache;
        internal Dictionary<PictureFileParent, Tuple<int, Bitmap>> ParentThumbCache;

        internal string                     StatusText;
        internal string                     LastQuery;
        internal string                     CurrentFilter;

        internal Guid                       ProfileId;

        public  string                      CPU;

        internal GeoEngine                  GeoLocator;
        internal Node_PlaceBase             ActivePlaceNode;
        internal FacesEngine                FaceDetector;
        internal FamilyMode                 FamilyModeState;
        internal ScreensLayout              SecondaryScreenLayout;

        internal LibraryManageWindow        LibraryManager;
        internal List<AlbumBase>            Albums;

        internal int                        SelectionCount;
        internal bool                       IsSelectionMode;
        internal Bitmap                     PlaceholderImage;
        internal DrivesManager              DriveWatcher;
        internal ShellNotifications         ShellEvents;
        internal Job_Import                 ActiveImportJob;

        // WinUI 4-panel layout components
        public Calretec.WinUI.AnimatedHost    Frame;
        public Calretec.WinUI.NavigationBar   Navigation;
        public Calretec.WinUI.Toolbar         Toolbar;
        public Calretec.WinUI.MainShell       MainShell;
        public Calretec.WinUI.LibraryNavigation.LibraryNavigationView LibraryNavigationView;

        internal IWin32Window               OwnerWindow;
        internal nint                       WindowHandle;

        public Calvazo.CalvazoViewModel MainViewModel;

        internal AboutForm                  StateMonitor;
        internal SendLogMessage             LogSender;

        /// <summary>
        /// A static constructor runs once per type, before the type is first used. This means each
        /// handler is subscribed exactly once, however many instances exist. Entering and leaving
        /// protected mode share one notifier because UpdateDatabaseStatus reads the current mode
        /// rather than the event.
        /// </summary>
        static ApplicationModel()
        {
            DB.ProtectedModeEntered += (_, _) =>
            {
                Logger.Append("DB.ProtectedModeEntered — UI should NOT show nodes");
                NotifyProtectedModeChanged();
            };

            DB.ProtectedModeExited += (_, _) =>
            {
                Logger.Append("DB.ProtectedModeExited — UI should show nodes");
                NotifyProtectedModeChanged();
            };
        }

        /// <summary>
        /// The &amp;&amp; short-circuits, so DBInstance is only read once DB.IsLoaded is true. An
        /// unloaded database therefore counts as not protected.
        /// </summary>
        public bool IsDatabaseInProtectedMode => DB.IsLoaded && DB.DBInstance.IsProtectedMode;

        /// <summary>
        /// The database events can be raised off the UI thread, so the frame update is queued onto
        /// the dispatcher. If the queue has not been assigned yet, the change is dropped.
        /// BuildShell calls UpdateDatabaseStatus itself so that the current mode is still picked
        /// up.
        /// </summary>
        static void NotifyProtectedModeChanged()
        {
            Microsoft.UI.Dispatching.DispatcherQueue dq = DispatcherQueue;
            if (dq == null)
                return;

            // CurrentModel is read when the queued action runs, not when it is queued. The bool
            // result of TryEnqueue is ignored.
            dq.TryEnqueue(() =>
            {
                CurrentModel?.UpdateDatabaseStatus();
            });
        }

        internal void UpdateDatabaseStatus()
        {
            if (IsClosed)
                return;

            // Frame is null before BuildShell runs, in which case nothing is shown.
            Frame?.SetDatabaseUnavailable(IsDatabaseInProtectedMode);
        }

        /// <summary>
        /// Returns null when the toolbar or its view model has not been built yet, so callers must
        /// check the result.
        /// </summary>
        internal Dictionary<uPhoto.Controls.ContextItem, uPhoto.Controls.ToolButton> GetToolbarButtons()
        {
            WinUI.Toolbar toolbar = Toolbar;
            if (toolbar == null)
                return null;
            
            ToolbarViewModel toolbarViewModel = toolbar.ViewModel;
            if (toolbarViewModel == null)
                return null;

            return toolbarViewModel.Toolbar_buttons;
        }

        /// <summary>
        /// Only the cached bitmaps are disposed, and entries with a null bitmap are skipped.
        /// Neither dictionary is emptied here.
        /// </summary>
        public void ClearCache()
        {
            NodeThumbCache.Values.ForEach(_ =>
            {
                if (_.Item2 != null)
                    _.Item2.Dispose();
            });

            ParentThumbCache.Values.ForEach(_ =>
            {
                if (_.Item2 != null)
                    _.Item2.Dispose();
            });
        }
      
        
        internal uState GetCurrentState()
        {
            return DataContext.Instance.CurrentState;
        }

        /// <summary>
        /// WinUI ViewModel access.
        /// </summary>
        public Calretec.WinUI.LibraryNavigation.LibraryNavigationViewModel LibraryNavigation =>
            LibraryNavigationView?.ViewModel;

        /// <summary>
        /// Convenience accessor for the right info panel ViewModel.
        /// </summary>
        public Calretec.WinUI.ViewModels.InfoPanelViewModel InfoPanelViewModel =>
            CurrentModel.Frame.InfoPanel.ViewModel;


        /// <summary>
        /// The view of the current state is resolved in two steps. A page that hosts thumbnails
        /// yields its ThumbnailsView cast to ThumbViewGL, and otherwise the view itself is used if
        /// it is a ThumbViewGL. A missing state, a missing view or any other view type gives null.
        /// </summary>
        internal ThumbViewGL GetThumbnailsView()
        {
            return DataContext.Instance.CurrentState?.View is IThumbnailsHostPage ?
                ((IThumbnailsHostPage)DataContext.Instance.CurrentState?.View).ThumbnailsView as ThumbViewGL :
                DataContext.Instance.CurrentState?.View is ThumbViewGL ?
                DataContext.Instance.CurrentState?.View as ThumbViewGL :
                null;
        }

        internal void ResetPlaceNode()
        {
            ActivePlaceNode = MapNode;
        }

        /// <summary>
        /// On the dispatcher thread the action runs synchronously before the method returns. From
        /// any other thread it is queued at high priority and runs later. The IsClosed check
        /// happens only here, so an action queued just before close may still run afterwards.
        /// </summary>
        internal void RunOnUiThread(Action action)
        {
            if (IsClosed)
                return;
            if (DispatcherQueue.HasThreadAccess)
            {
                action();
                return;
            }
            DispatcherQueue.TryEnqueue(DispatcherQueuePriority.High, () => action());
        }
    }
}
