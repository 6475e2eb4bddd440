using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Calretec.UI.Keywords
{
    /// <summary>
    /// The WPF box in which new keywords are typed, hosted in the keyword panel through an
    /// ElementHost. Built in code: one text box filling the control.
    /// </summary>
    public class KeywordBoxWpf : UserControl
    {
        public KeywordBoxWpf()
        {
            txtKeyword = new TextBox { VerticalContentAlignment = VerticalAlignment.Center };
            Content = txtKeyword;
        }

        public TextBox txtKeyword { get; }
    }

    /// <summary>
    /// Shows a hint in a text box while it is empty.
    /// </summary>
    public static class TextBoxHelper
    {
        public static readonly DependencyProperty PlaceholderProperty = DependencyProperty.RegisterAttached(
            "Placeholder", typeof(string), typeof(TextBoxHelper), new PropertyMetadata(null, OnPlaceholderChanged));

        public static string GetPlaceholder(TextBox textBox) => (string)textBox.GetValue(PlaceholderProperty);

        public static void SetPlaceholder(TextBox textBox, string value) => textBox.SetValue(PlaceholderProperty, value);

        private static void OnPlaceholderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TextBox textBox)
            {
                textBox.TextChanged -= OnTextChanged;
                textBox.TextChanged += OnTextChanged;
                UpdateHint(textBox);
            }
        }

        private static void OnTextChanged(object sender, TextChangedEventArgs e) => UpdateHint((TextBox)sender);

        /// <summary>
        /// While the box is empty its background shows the hint in grey; typed text removes it.
        /// </summary>
        private static void UpdateHint(TextBox textBox)
        {
            string placeholder = GetPlaceholder(textBox);
            if (string.IsNullOrEmpty(textBox.Text) && !string.IsNullOrEmpty(placeholder))
            {
                var hint = new TextBlock
                {
                    Text = placeholder,
                    Foreground = Brushes.Gray,
                    FontFamily = textBox.FontFamily,
                    FontSize = textBox.FontSize,
                    Margin = new Thickness(2, 0, 0, 0),
                };
                textBox.Background = new VisualBrush(hint) { Stretch = Stretch.None, AlignmentX = AlignmentX.Left, AlignmentY = AlignmentY.Center };
            }
            else
            {
                textBox.ClearValue(Control.BackgroundProperty);
            }
        }
    }
}
