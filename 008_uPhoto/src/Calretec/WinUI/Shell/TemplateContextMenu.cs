using System.Collections.Generic;
using System.Xml;
using Calretec.BusinessLogic;
using Calretec.Models;
using Calretec.UI.Controller;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using uPhoto;

namespace Calretec.WinUI
{
    /// <summary>
    /// The context menu the thumbnail grid and the photo viewer open on a right click
    /// (SwapChainView.SharedMenu, shown by Menu.ShowContextMenu): a WinUI flyout built from the
    /// album and event-group menu template, whose items carry their element name as Tag (the key
    /// Menu's sync code sets them by) and whose clicks go to MenuHandlers.Menu_Click.
    /// </summary>
    public sealed class TemplateContextMenu : IContextMenu
    {
        private static TemplateContextMenu shared;

        private readonly MenuFlyout flyout = new MenuFlyout();

        public TemplateContextMenu(string template, Dictionary<string, ContextMenuDesc> map)
        {
            var doc = new XmlDocument();
            doc.LoadXml(template);
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                if (node is XmlElement element && MenuStrip.CreateItem(element, map) is MenuFlyoutItemBase item)
                    flyout.Items.Add(item);
            }
        }

        /// <summary>
        /// The one menu every view shares, made on first use from the template whose name map
        /// Menu.Init_Menu_Albums_or_EventGroup built.
        /// </summary>
        public static IContextMenu Shared => shared ??= new TemplateContextMenu(TR.GetTemplate(TR.CurrentLang, Lang.MENU_ALBUMS_OR_EVENTSGROUP), ApplicationModel.CurrentModel.ContextMenuMap);

        public object MenuFlyout => flyout;

        public void Show(object targetElement, object point) =>
            flyout.ShowAt((DependencyObject)targetElement, new FlyoutShowOptions { Position = (global::Windows.Foundation.Point)point });
    }
}
