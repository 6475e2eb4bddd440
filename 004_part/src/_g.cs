#pragma warning disable 1591

public sealed partial class MainWindow : global::Microsoft.UI.Xaml.Window, global::Calretec.BusinessLogic.IMainWindow
{
    private readonly global::Calvazo.CalvazoViewModel calvazoViewModel;
    private readonly global::WinUIEx.Messaging.WindowMessageMonitor monitor;
    private bool titleBarMarginsApplied;
    private global::Calretec.WinUI.MainShell mainShell;

    private global::Microsoft.UI.Xaml.Controls.Border backdropFallbackBackground;

    private global::Microsoft.UI.Xaml.Controls.Grid MainShellArea;

    public MainWindow()
    {
        titleBarRegions = []; uPhoto.Controls.FontManager.Init();InitializeComponent();

        ApplyBackdrop();

        ExtendsContentIntoTitleBar = true;

        AppWindow.TitleBar.ButtonBackgroundColor = global::Microsoft.UI.Colors.Transparent;
        AppWindow.TitleBar.ButtonInactiveBackgroundColor = global::Microsoft.UI.Colors.Transparent;

        calvazoViewModel = new ()
        {
            Window = this
        };

        global::Calretec.Models.ApplicationModel.CurrentModel.MainViewModel = calvazoViewModel;

        monitor = new global::WinUIEx.Messaging.WindowMessageMonitor(this);
        monitor.WindowMessageReceived += Enforce68DpMinimumSize;

        MainShellArea.Loaded += Enforce68DpMinimumSize;
        MainShellArea.SizeChanged += Enforce68DpMinimumSize;
        AppWindow.Closing += Enforce68DpMinimumSize;
        JoinViewModel();

        if (AppWindow.Presenter is global::Microsoft.UI.Windowing.OverlappedPresenter presenter)
        {
            presenter.Maximize();
        }
    }

    global::Windows.Graphics.RectInt32[] titleBarRegions;

    private void InitializeComponent()
    {
        backdropFallbackBackground = new global::Microsoft.UI.Xaml.Controls.Border();
        MainShellArea = new global::Microsoft.UI.Xaml.Controls.Grid();

        global::Microsoft.UI.Xaml.Controls.Grid root = new global::Microsoft.UI.Xaml.Controls.Grid();
        root.Children.Add(backdropFallbackBackground);
        root.Children.Add(MainShellArea);

        Content = root;
    }

    public void SetShellArea(object shell)
    {
        MainShellArea.Children.Clear();
        MainShellArea.Children.Add((global::Microsoft.UI.Xaml.UIElement)shell);

        if (shell is global::Calretec.WinUI.MainShell typedShell)
        {
            mainShell = typedShell;
            SetTitleBar(typedShell.TitleBarArea);
            Enforce68DpMinimumSize();

            typedShell.TitleBarArea.LayoutUpdated += Enforce68DpMinimumSize;

            ResetTitleBarMarginState();
            ApplyBackdrop();
        }
    }

    public void ApplyBackdrop()
    {
        var backdrop = uCoreServices.Settings.ProjectSettings?.MainWindow.Backdrop ?? global::uCoreServices.WindowBackdrop.Acrylic;

        SystemBackdrop = backdrop switch
        {
            global::uCoreServices.WindowBackdrop.Mica => new global::Microsoft.UI.Xaml.Media.MicaBackdrop(),
            global::uCoreServices.WindowBackdrop.Solid => null,
            _ => new global::Microsoft.UI.Xaml.Media.DesktopAcrylicBackdrop()
        };

        bool shouldPaintPanels = backdrop == global::uCoreServices.WindowBackdrop.Solid;
        backdropFallbackBackground.Visibility = shouldPaintPanels
            ? global::Microsoft.UI.Xaml.Visibility.Visible
            : global::Microsoft.UI.Xaml.Visibility.Collapsed;

        global::Microsoft.UI.Xaml.Media.Brush? panelFallback = shouldPaintPanels
            ? (global::Microsoft.UI.Xaml.Media.Brush)global::Microsoft.UI.Xaml.Application.Current.Resources["ApplicationBackgroundThemeBrush"]
            : null;

        global::Calretec.Models.ApplicationModel? applicationModel = global::Calretec.Models.ApplicationModel.CurrentModel;
        applicationModel?.LibraryNavigationView?.SetPanelBackground(panelFallback);
        applicationModel?.Frame?.InfoPanel?.SetPanelBackground(panelFallback);
    }

    public nint Handle => global::WinRT.Interop.WindowNative.GetWindowHandle(this);
}

public sealed partial class App : global::Microsoft.UI.Xaml.Application
{
    private global::Microsoft.UI.Xaml.Window window;

    public App()
    {
        this.InitializeComponent();

        ExceptionHandlerRegistry.Register(this);
    }

    protected override void OnLaunched(global::Microsoft.UI.Xaml.LaunchActivatedEventArgs args)
    {
        Calretec.WinUI.AppResources.Merge(this);

        window = new MainWindow();
        window.Activate();
    }
}

public static partial class AppStartup
{
    internal static global::System.Threading.Mutex singleInstanceMutex;
}
