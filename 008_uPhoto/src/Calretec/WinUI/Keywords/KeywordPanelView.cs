using System.Linq;
using Microsoft.UI.Xaml.Controls;

namespace Calretec.WinUI.Keywords
{
    /// <summary>
    /// The main window's keywords panel (shown or hidden from the toolbar): the library's keywords
    /// in a list.
    /// </summary>
    public sealed class KeywordPanelView : UserControl
    {
        private readonly ListView list = new ListView();

        public KeywordPanelView()
        {
            Content = list;
        }

        /// <summary>Fills the list with the given keywords.</summary>
        public void SetKeywords(System.Collections.Generic.IEnumerable<string> keywords)
        {
            list.ItemsSource = keywords.ToList();
        }
    }
}
