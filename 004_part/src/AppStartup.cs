#pragma warning disable 1591

using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Calretec.BusinessLogic;
using Calretec.Models;
using Calretec.UI.ApplicationInitializer;
using Microsoft.UI.Dispatching;
using uCoreServices.Logger;
using uPhoto;
using uStorage;
using static uCoreServices.Settings;

/// <summary>
/// The program's start: one instance, settings and language, the library opened in the
/// background, the WinUI application, and the library saved when it ends.
/// </summary>
public static partial class AppStartup
{
    [STAThread]
    public static int Main(string[] args)
    {
        // A second start ends at once; the first instance keeps the mutex until it exits.
        singleInstanceMutex = new Mutex(true, BasicConstant.ProductName, out bool isFirstInstance);
        if (!isFirstInstance)
            return 0;

        Logger.Append(string.Format("{0} {1}", BasicConstant.ProductName, System.Environment.OSVersion.VersionString));

        // The settings file (AppSetting) also loads the project settings.
        _ = uStorage.AppSettings.AppSetting;
        if (string.IsNullOrEmpty(ProjectSettings.MainWindow.Lang))
            ProjectSettings.MainWindow.Lang = TR.GetLang(CultureInfo.InstalledUICulture.Name);
        TR.SetLang(ProjectSettings.MainWindow.Lang);
        try
        {
            TR.LoadText();
        }
        catch (Exception ex)
        {
            // Without a translation file the English fallbacks are shown.
            Logger.Append(ex.ToString());
        }
        // The holiday calendar the date views read (Data/holidays.xlsx beside the program).
        System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
        Calretec.BusinessLogic.Holidays.HolidayEngine.Init();

        AnalyticsService.Instance = new AnalyticsService();
        AnalyticsService.Instance.Initialize();

        InstanceExecutor.DBToBusinessLogic = new DBToBusinessLogic();
        // An empty library until ApplicationInitializer has opened the real one.
        DB.OpenEmpty();

        // The model's state that the initializer and the window read before anything fills it.
        var model = new ApplicationModel
        {
            LogSender = SendLogFile,
            WindowLayoutState = new SlideShowWindowState(),
            NodeThumbCache = new(),
            ParentThumbCache = new(),
            FaceDetector = new Calretec.BusinessLogic.FaceEngine.FacesEngine()
        };
        ApplicationInitializer.Initialize(model, WhenLibraryLoaded());

        global::WinRT.ComWrappersSupport.InitializeComWrappers();
        global::Microsoft.UI.Xaml.Application.Start(_ =>
        {
            DispatcherQueue queue = DispatcherQueue.GetForCurrentThread();
            SynchronizationContext.SetSynchronizationContext(new DispatcherQueueSynchronizationContext(queue));
            UIScheduler.Initialize(SynchronizationContext.Current);
            ApplicationModel.DispatcherQueue = queue;
            new App();
        });

        // The window is closed: the library is written to disk.
        if (DB.IsLoaded)
            Calretec.UI.Controller.Library.SaveDB(false, true);
        Logger.Append("Application stopped");
        singleInstanceMutex.ReleaseMutex();
        return 0;
    }

    /// <summary>
    /// A task completed when the library has been opened (the DatabaseIsLoaded message that
    /// ApplicationInitializer.OpenLibrary publishes).
    /// </summary>
    internal static Task<DBInitResult> WhenLibraryLoaded()
    {
        var loaded = new TaskCompletionSource<DBInitResult>(TaskCreationOptions.RunContinuationsAsynchronously);
        IDisposable subscription = null;
        subscription = Messages.Instance.Observe<DatabaseIsLoaded>().Subscribe(new LoadedObserver(() =>
        {
            loaded.TrySetResult(new DBInitResult { Success = true });
            subscription?.Dispose();
        }));
        return loaded.Task;
    }

    private sealed class LoadedObserver : IObserver<DatabaseIsLoaded>
    {
        private readonly Action onLoaded;

        public LoadedObserver(Action onLoaded) => this.onLoaded = onLoaded;

        public void OnCompleted() { }

        public void OnError(Exception error) { }

        public void OnNext(DatabaseIsLoaded value) => onLoaded();
    }

    /// <summary>
    /// The crash report (ApplicationModel.LogSender): the error, the session and the machine go to
    /// the log and to the error reporting service, and the user sees the technical details.
    /// </summary>
    internal static void SendLogFile(Exception currentException)
    {
        string errorInfo = currentException != null ? currentException.ToString() : string.Empty;
        if (currentException?.InnerException != null)
            errorInfo += System.Environment.NewLine + "   ---" + System.Environment.NewLine + currentException.InnerException;

        Process process = Process.GetCurrentProcess();
        errorInfo += System.Environment.NewLine + "OS=" + System.Environment.OSVersion.VersionString;
        errorInfo += System.Environment.NewLine + "CPU=" + ApplicationModel.CurrentModel?.CPU;
        errorInfo += System.Environment.NewLine + "RAM=" + string.Format("WorkingSet64={0} PrivateMemorySize64={1}", process.WorkingSet64, process.PrivateMemorySize64);

        Logger.Append(errorInfo);
        if (currentException != null)
            Sentry.SentrySdk.CaptureException(currentException);

        using var details = new Calretec.UI.frmBug_TechnicalDetails();
        details.Init(errorInfo);
        details.ShowDialog();
    }
}

/// <summary>
/// Sends the application's unhandled exceptions to the crash report.
/// </summary>
public static class ExceptionHandlerRegistry
{
    public static void Register(global::Microsoft.UI.Xaml.Application application)
    {
        application.UnhandledException += (_, e) =>
        {
            // Cancelled work is not a crash.
            if (e.Exception is OperationCanceledException)
            {
                e.Handled = true;
                return;
            }
            Logger.Append(e.Exception.ToString());
            ApplicationModel.CurrentModel?.LogSender?.Invoke(e.Exception);
            e.Handled = true;
        };
        AppDomain.CurrentDomain.UnhandledException += (_, e) =>
        {
            Logger.Append(e.ExceptionObject.ToString());
        };
    }
}

public sealed partial class App
{
    /// <summary>
    /// What App.xaml would hold: the WinUI control styles (XamlControlsResources) as the
    /// application's merged resources.
    /// </summary>
    private void InitializeComponent()
    {
        Resources.MergedDictionaries.Add(new global::Microsoft.UI.Xaml.Controls.XamlControlsResources());
    }
}

public sealed partial class MainWindow
{
    /// <summary>The title bar drag area never gets lower than 68 effective pixels.</summary>
    private const double MinimumTitleBarHeight = 68;

    private const uint WM_SIZE = 0x0005;
    private const uint WM_DPICHANGED = 0x02E0;

    private bool windowLoaded;

    /// <summary>
    /// Joins the window to its view model: the first activation builds the shell
    /// (WindowLoaded), the loaded library fills it (LoadLibrary, on the window's dispatcher), and
    /// closing saves the window's state (WindowClosing).
    /// </summary>
    private void JoinViewModel()
    {
        Activated += (_, _) =>
        {
            if (windowLoaded)
                return;
            windowLoaded = true;
            calvazoViewModel.WindowLoaded();
        };

        Messages.Instance.Observe<DatabaseIsLoaded>().Subscribe(new DispatchObserver(() =>
            DispatcherQueue.TryEnqueue(() =>
            {
                if (windowLoaded)
                    calvazoViewModel.LoadLibrary();
            })));

        AppWindow.Closing += (_, _) => calvazoViewModel.WindowClosing();
    }

    private sealed class DispatchObserver : IObserver<DatabaseIsLoaded>
    {
        private readonly Action onNext;

        public DispatchObserver(Action onNext) => this.onNext = onNext;

        public void OnCompleted() { }

        public void OnError(Exception error) { }

        public void OnNext(DatabaseIsLoaded value) => onNext();
    }

    /// <summary>
    /// Makes the shell's title bar area the window's drag region, at least 68 effective pixels
    /// high, in physical pixels of the window's current scale. Runs again whenever the window or
    /// the title bar changes size, and on the window messages that change either.
    /// </summary>
    private void Enforce68DpMinimumSize()
    {
        if (mainShell?.TitleBarArea == null || mainShell.XamlRoot == null)
            return;

        double scale = mainShell.XamlRoot.RasterizationScale;
        int width = AppWindow.Size.Width;
        int height = (int)Math.Ceiling(Math.Max(mainShell.TitleBarArea.ActualHeight, MinimumTitleBarHeight) * scale);
        if (titleBarMarginsApplied && titleBarRegions.Length == 1 && titleBarRegions[0].Width == width && titleBarRegions[0].Height == height)
            return;

        if (mainShell.TitleBarArea.MinHeight < MinimumTitleBarHeight)
            mainShell.TitleBarArea.MinHeight = MinimumTitleBarHeight;
        titleBarRegions = [new global::Windows.Graphics.RectInt32(0, 0, width, height)];
        AppWindow.TitleBar.SetDragRectangles(titleBarRegions);
        titleBarMarginsApplied = true;
    }

    private void Enforce68DpMinimumSize(object sender, object e) => Enforce68DpMinimumSize();

    private void Enforce68DpMinimumSize(object sender, global::Microsoft.UI.Xaml.RoutedEventArgs e) => Enforce68DpMinimumSize();

    private void Enforce68DpMinimumSize(object sender, global::Microsoft.UI.Xaml.SizeChangedEventArgs e) => Enforce68DpMinimumSize();

    private void Enforce68DpMinimumSize(global::Microsoft.UI.Windowing.AppWindow sender, global::Microsoft.UI.Windowing.AppWindowClosingEventArgs e) => ResetTitleBarMarginState();

    private void Enforce68DpMinimumSize(object sender, global::WinUIEx.Messaging.WindowMessageEventArgs e)
    {
        if (e.Message.MessageId == WM_SIZE || e.Message.MessageId == WM_DPICHANGED)
            ResetTitleBarMarginState();
    }

    /// <summary>Forgets the applied drag region, so the next enforcement sets it again.</summary>
    private void ResetTitleBarMarginState()
    {
        titleBarMarginsApplied = false;
        titleBarRegions = [];
        Enforce68DpMinimumSize();
    }
}
