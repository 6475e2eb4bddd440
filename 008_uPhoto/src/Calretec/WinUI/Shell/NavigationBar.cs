using System.Collections.Generic;
using System.Xml;
using Calretec.Models;
using Calretec.UI.Controller;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using uPhoto;

namespace Calretec.WinUI
{
    /// <summary>
    /// The WinUI menu bar of the main window, built from the main menu template. Each leaf becomes
    /// a flyout item (a toggle or a radio item when the template says so) that is stored as the
    /// XamlMenuItem of the entry with the same name, so Menu's sync code can set its state, and
    /// whose click goes to MenuHandlers.Menu_Click with the element name.
    /// </summary>
    public sealed class MenuStrip : UserControl
    {
        private readonly MenuBar bar = new MenuBar();

        public MenuStrip()
        {
            Content = bar;
        }

        /// <summary>
        /// Rebuilds the bar from template (the menu's XML) and links each item to map. Entries
        /// the template names but map lacks are added.
        /// </summary>
        public void Translate(string template, Dictionary<string, ContextMenuDesc> map)
        {
            var doc = new XmlDocument();
            doc.LoadXml(template);
            bar.Items.Clear();
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                if (node is not XmlElement element || element.Attributes[Attribute.DisableSubMenu] != null)
                    continue;
                var top = new MenuBarItem { Title = TextOf(element) };
                foreach (XmlNode child in element.ChildNodes)
                {
                    if (child is XmlElement childElement)
                    {
                        MenuFlyoutItemBase item = CreateItem(childElement, map);
                        if (item != null)
                            top.Items.Add(item);
                    }
                }
                bar.Items.Add(top);
            }
        }

        private static string TextOf(XmlElement e) =>
            TR.Get(string.Format("Lang.{0}", e.Name), e.Attributes[Attribute.EnText]?.Value ?? e.Name);

        internal static MenuFlyoutItemBase CreateItem(XmlElement e, Dictionary<string, ContextMenuDesc> map)
        {
            if (e.Name == "Separator" || e.Attributes[Attribute.Rank] != null)
                return new MenuFlyoutSeparator();
            if (e.Attributes[Attribute.DisableSubMenu] != null)
                return null;

            bool hasChildren = false;
            foreach (XmlNode child in e.ChildNodes)
                hasChildren |= child is XmlElement;
            if (hasChildren)
            {
                var sub = new MenuFlyoutSubItem { Text = TextOf(e) };
                foreach (XmlNode child in e.ChildNodes)
                {
                    if (child is XmlElement childElement)
                    {
                        MenuFlyoutItemBase item = CreateItem(childElement, map);
                        if (item != null)
                            sub.Items.Add(item);
                    }
                }
                return sub;
            }

            MenuFlyoutItem leaf = e.Attributes[Attribute.Kind]?.Value switch
            {
                "Toggle" => new ToggleMenuFlyoutItem(),
                "Radio" => new RadioMenuFlyoutItem { GroupName = e.Attributes[Attribute.Group]?.Value ?? e.ParentNode.Name },
                _ => new MenuFlyoutItem()
            };
            leaf.Text = TextOf(e);
            leaf.Tag = e.Name;
            leaf.Click += (s, _) => MenuHandlers.Menu_Click(((MenuFlyoutItem)s).Tag, System.EventArgs.Empty);
            if (!map.TryGetValue(e.Name, out ContextMenuDesc desc))
            {
                desc = new ContextMenuDesc { Name = e.Name };
                map.Add(e.Name, desc);
            }
            desc.XamlMenuItem = leaf;
            return leaf;
        }
    }

    /// <summary>
    /// The strip in the title bar: the main menu and the search box.
    /// </summary>
    public sealed class NavigationBar : UserControl
    {
        public NavigationBar()
        {
            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(320) });
            grid.Children.Add(MenuStrip);
            Grid.SetColumn(SearchBox, 2);
            grid.Children.Add(SearchBox);
            // Disabled until a library is loaded (CalvazoViewModel.LoadLibrary enables it).
            SearchBox.IsEnabled = false;
            // What is typed and what is submitted go out as the search messages (Interaction.cs).
            SearchBox.TextChanged += (s, e) => { if (e.Reason == AutoSuggestionBoxTextChangeReason.UserInput) Calretec.BusinessLogic.Messages.Instance.Publish(new Calretec.BusinessLogic.SearchTextUpdated(s.Text)); };
            SearchBox.QuerySubmitted += (_, e) => Calretec.BusinessLogic.Messages.Instance.Publish(new Calretec.BusinessLogic.SearchTextSubmitted(e.QueryText));
            Content = grid;
        }

        public MenuStrip MenuStrip { get; } = new MenuStrip();

        public AutoSuggestBox SearchBox { get; } = new AutoSuggestBox { QueryIcon = new SymbolIcon(Symbol.Find) };
    }
}
