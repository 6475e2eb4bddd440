using Windows.System;

namespace Calretec.WinUI.Infrastructure
{
    /// <summary>
    /// A view that takes the keys its host window previews (the WPF slideshow window forwards
    /// them as virtual-key codes).
    /// </summary>
    public interface IKeyEventReceiver
    {
        void PreviewKeyDown(object sender, VirtualKey key);

        void PreviewKeyUp(object sender, VirtualKey key);
    }
}
