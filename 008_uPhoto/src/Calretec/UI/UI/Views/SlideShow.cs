namespace Calretec.UI.UI.Views
{
    /// <summary>
    /// Binding model of the slideshow host window; DataContext is the window it belongs to.
    /// </summary>
    internal sealed class SlideShow
    {
        public object DataContext { get; set; }
    }
}
