using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.BusinessLogic.OrthoView;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Windows.System;

namespace Calretec.WinUI
{
    /// <summary>
    /// The box in which a face or a person is named: a text box with the list of known people
    /// whose names contain the typed text. Enter or a click on a person confirms, Escape cancels.
    /// </summary>
    public sealed class PersonsDropdown : UserControl
    {
        private readonly TextBox textBox = new TextBox();
        private readonly ListView list = new ListView { MaxHeight = 240, IsItemClickEnabled = true, DisplayMemberPath = nameof(PersonItem.Name) };
        private List<PersonItem> persons = new List<PersonItem>();

        public PersonsDropdown()
        {
            var panel = new StackPanel();
            panel.Children.Add(textBox);
            panel.Children.Add(list);
            Content = panel;

            textBox.TextChanged += (sender, e) => Filter();
            textBox.KeyDown += OnTextBoxKeyDown;
            list.ItemClick += (sender, e) =>
            {
                list.SelectedItem = e.ClickedItem;
                OnConfirmed?.Invoke(this, EventArgs.Empty);
            };
        }

        public event EventHandler OnConfirmed;

        public event EventHandler OnCancelled;

        public string Text
        {
            get => textBox.Text;
            set => textBox.Text = value ?? string.Empty;
        }

        /// <summary>The typed name, without surrounding spaces.</summary>
        public string SelectedText => textBox.Text.Trim();

        /// <summary>
        /// The person picked in the list, or the known person whose name is exactly the typed
        /// text; null when a new name was typed.
        /// </summary>
        public PersonItem SelectedPerson =>
            list.SelectedItem as PersonItem
            ?? persons.FirstOrDefault(p => string.Equals(p.Name, SelectedText, StringComparison.CurrentCultureIgnoreCase));

        /// <summary>Sets the people offered.</summary>
        public void Init(List<PersonItem> items)
        {
            persons = items ?? new List<PersonItem>();
            Filter();
        }

        public void SelectAll() => textBox.SelectAll();

        private void Filter()
        {
            string text = SelectedText;
            list.ItemsSource = persons.Where(p => p.Name != null && p.Name.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0).ToList();
        }

        private void OnTextBoxKeyDown(object sender, KeyRoutedEventArgs e)
        {
            switch (e.Key)
            {
                case VirtualKey.Enter:
                    e.Handled = true;
                    OnConfirmed?.Invoke(this, EventArgs.Empty);
                    break;
                case VirtualKey.Escape:
                    e.Handled = true;
                    OnCancelled?.Invoke(this, EventArgs.Empty);
                    break;
                case VirtualKey.Down:
                    if (list.Items.Count > 0)
                    {
                        e.Handled = true;
                        list.SelectedIndex = Math.Min(list.SelectedIndex + 1, list.Items.Count - 1);
                    }

                    break;
                case VirtualKey.Up:
                    if (list.SelectedIndex > 0)
                    {
                        e.Handled = true;
                        list.SelectedIndex--;
                    }

                    break;
            }
        }
    }
}
