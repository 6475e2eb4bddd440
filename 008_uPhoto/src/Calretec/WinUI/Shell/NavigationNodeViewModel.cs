using Microsoft.UI.Xaml.Media;

namespace Calretec.WinUI.LibraryNavigation
{
    /// <summary>
    /// A node of the library navigation tree as its view shows it; CoverCache sets the cover
    /// picture the node shows once it is read.
    /// </summary>
    public sealed class NavigationNodeViewModel
    {
        public ImageSource Cover { get; set; }
    }
}
