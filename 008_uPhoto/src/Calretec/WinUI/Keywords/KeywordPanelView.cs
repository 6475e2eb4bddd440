using System.Linq;
using Calretec.BusinessLogic;
using Microsoft.UI.Xaml.Controls;
using uPhoto;
using Windows.System;

namespace Calretec.WinUI.Keywords
{
    /// <summary>
    /// The main window's keywords panel (shown or hidden from the toolbar): a box that adds a new
    /// keyword to the selected photos, as ucKeywords does (KeywordAddKeywords), and the library's
    /// keywords in a list.
    /// </summary>
    public sealed class KeywordPanelView : UserControl
    {
        private readonly ListView list = new ListView();
        private readonly TextBox keyword = new TextBox { PlaceholderText = TR.Keyword.TypeNewKeywordsHere___ };

        public KeywordPanelView()
        {
            var add = new Button { Content = TR.Tooltips.Keywords_Add };
            add.Click += (_, _) => AddKeyword();
            keyword.KeyDown += (_, e) => { if (e.Key == VirtualKey.Enter) AddKeyword(); };
            var input = new Grid();
            input.ColumnDefinitions.Add(new ColumnDefinition());
            input.ColumnDefinitions.Add(new ColumnDefinition { Width = Microsoft.UI.Xaml.GridLength.Auto });
            Grid.SetColumn(add, 1);
            input.Children.Add(keyword);
            input.Children.Add(add);
            var root = new Grid();
            root.RowDefinitions.Add(new RowDefinition { Height = Microsoft.UI.Xaml.GridLength.Auto });
            root.RowDefinitions.Add(new RowDefinition());
            Grid.SetRow(list, 1);
            root.Children.Add(input);
            root.Children.Add(list);
            Content = root;
        }

        /// <summary>Fills the list with the given keywords.</summary>
        public void SetKeywords(System.Collections.Generic.IEnumerable<string> keywords)
        {
            list.ItemsSource = keywords.ToList();
        }

        /// <summary>
        /// With photos selected, the typed text (trimmed, when not empty) is published and the box
        /// cleared; with none, the text is kept.
        /// </summary>
        private void AddKeyword()
        {
            if (uCoreServices.DataContext.Instance.CurrentState.Selection.Count == 0)
                return;
            string text = keyword.Text.Trim();
            keyword.Text = string.Empty;
            if (text.Length > 0)
                Messages.Instance.Publish(new KeywordAddKeywords(text));
        }
    }
}
