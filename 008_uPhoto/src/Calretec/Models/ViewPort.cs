using Calretec.WinUI.Infrastructure;

namespace Calretec.Models
{
    /// <summary>
    /// Which views take the keys a slideshow window previews: the image editor (photo viewer)
    /// and the map, each with whether it is the active one.
    /// </summary>
    public sealed class ViewPort
    {
        public IKeyEventReceiver m_KeyEventReceiver_ImageEditor;

        public bool m_IsActive_ImageEditor;

        public IKeyEventReceiver m_KeyEventReceiver_Karta;

        public bool m_IsActive_Karta;
    }
}
