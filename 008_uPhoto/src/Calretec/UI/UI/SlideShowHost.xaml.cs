/*
 * Hosts a WinUI top bar inside a WPF window and relays keyboard input to key receivers held by the
 * application model. The window's DataContext is a SlideShow view, and that view's DataContext
 * points back to the window. When the window is resized, the hosted WinUI content is resized to
 * the top-bar panel's size in device pixels. Preview key events are converted from WPF keys to
 * VirtualKey values and forwarded to whichever of the image editor and Karta receivers are active.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Calvazo;

using Microsoft.UI.Xaml.Hosting;

using VirtualKey = Windows.System.VirtualKey;
using VirtualKeyModifiers = Windows.System.VirtualKeyModifiers;
using Calretec.WinUI.Infrastructure;
using Calretec.Models;

namespace Calretec.UI.UI
{
    public partial class SlideShowHost : Window
    {
        private readonly Views.SlideShow m_ViewModel;

        public SlideShowHost()
        {
            InitializeComponent();
            Loaded += SlideShowHost_Loaded;

            // The view and the window reference each other: the view binds to the window, while
            // the window's bindings resolve against the view.
            m_ViewModel = new Views.SlideShow() { DataContext = this };
            DataContext = m_ViewModel;
        }

        private void SlideShowHost_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void UpdateWindowSiteBridgeSize(WinUI3Host2 host, FrameworkElement element)
        {
            // Returns without resizing while the host, its XAML source or its site bridge is null.
            DesktopWindowXamlSource windowXamlSource = host?.XamlSource;
            if (windowXamlSource?.SiteBridge is null) return;

            double actualWidth = element.ActualWidth;
            double actualHeight = element.ActualHeight;
            // NaN sizes are skipped because they cannot be turned into pixel counts.
            if (Double.IsNaN(actualWidth) || Double.IsNaN(actualHeight)) return;

            // TransformToDevice scales WPF device-independent units to physical pixels. At 150%
            // scaling M11 and M22 are 1.5, so a 200.3 by 40 panel becomes Ceiling(300.45)=301 by
            // 60 pixels. Rounding up keeps the WinUI content from falling short of the panel.
            var matrix = PresentationSource.FromVisual(this).CompositionTarget.TransformToDevice;
            windowXamlSource.SiteBridge.MoveAndResize(new Windows.Graphics.RectInt32
            {
                X = 0,
                Y = 0,
                Width = (int)Math.Ceiling(actualWidth * matrix.M11),
                Height = (int)Math.Ceiling(actualHeight * matrix.M22),
            });
        }

        public void SetWinUIArea(object topbar)
        {
            // Throws InvalidCastException when topbar is a non-null object that is not a
            // Microsoft.UI.Xaml.UIElement.
            m_WinUIHost_TopBar.XamlSource.Content = (Microsoft.UI.Xaml.UIElement)topbar;
        }

        private void SlideShowHost_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Keeps the hosted top bar matched to m_Panel_TopBar's size each time the window size
            // changes.
            UpdateWindowSiteBridgeSize(m_WinUIHost_TopBar, m_Panel_TopBar);
        }

        private void m_Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // KeyInterop gives the Win32 virtual-key code, which is cast to the VirtualKey enum
            // the receivers take.
            VirtualKey key = (VirtualKey)KeyInterop.VirtualKeyFromKey(e.Key);
            // Key-down and key-up go only to the active receivers.
            if (ApplicationModel.CurrentModel.m_ViewPort.m_IsActive_ImageEditor)
            {
                ApplicationModel.CurrentModel.m_ViewPort.m_KeyEventReceiver_ImageEditor?.PreviewKeyDown(this, key);
            }
            // This is not an else branch: when both flags are set, both receivers get the key.
            if (ApplicationModel.CurrentModel.m_ViewPort.m_IsActive_Karta)
            {
                ApplicationModel.CurrentModel.m_ViewPort.m_KeyEventReceiver_Karta?.PreviewKeyDown(this, key);
            }
        }

        private void m_Window_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Mirrors the key-down routing, so each active receiver sees matching down and up
            // events.
            VirtualKey key = (VirtualKey)KeyInterop.VirtualKeyFromKey(e.Key);

            if (ApplicationModel.CurrentModel.m_ViewPort.m_IsActive_ImageEditor)
            {
                ApplicationModel.CurrentModel.m_ViewPort.m_KeyEventReceiver_ImageEditor?.PreviewKeyUp(this, key);
            }
            if (ApplicationModel.CurrentModel.m_ViewPort.m_IsActive_Karta)
            {
                ApplicationModel.CurrentModel.m_ViewPort.m_KeyEventReceiver_Karta?.PreviewKeyUp(this, key);
            }
        }
    }
}
