namespace Calretec.UI.UI
{
    /// <summary>
    /// The XAML half of SlideShowHost (SlideShowHost.xaml) built in code: a grid holding the WinUI
    /// host of the top bar, with the window's key and size handlers.
    /// </summary>
    public partial class SlideShowHost
    {
        private System.Windows.Controls.Grid m_Panel_TopBar;

        private global::Calvazo.WinUI3Host2 m_WinUIHost_TopBar;

        private void InitializeComponent()
        {
            PreviewKeyDown += m_Window_PreviewKeyDown;
            PreviewKeyUp += m_Window_PreviewKeyUp;
            m_Panel_TopBar = new System.Windows.Controls.Grid();
            m_Panel_TopBar.SizeChanged += SlideShowHost_SizeChanged;
            m_WinUIHost_TopBar = new global::Calvazo.WinUI3Host2();
            m_Panel_TopBar.Children.Add(m_WinUIHost_TopBar);
            Content = m_Panel_TopBar;
        }
    }
}
