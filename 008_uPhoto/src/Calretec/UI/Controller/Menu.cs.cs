/*
 * Builds WinForms menu strips from language-specific XML templates and keeps their enabled,
 * visible and checked states in step with the current selection. Each Init method parses one
 * template and, through the recursive CreateMenuItem, fills a name-keyed dictionary of
 * ContextMenuDesc held on the shared ApplicationModel. The sync methods then write Enabled and
 * Visible flags into those descriptors from a SelectionDescriptor built over the selected thumb
 * objects. Those flags are then copied onto WinUI flyout items (XamlMenuItem, or the flyout passed
 * to ShowContextMenu) or onto the WinForms ToolStrip items. The Init methods must run before any
 * sync method, because the sync code indexes the dictionaries by fixed keys and throws
 * KeyNotFoundException for a key the template did not produce.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Calretec.BusinessLogic;
using Calretec.Models;
using Calretec.Platform;
using Calretec.Platform.Win;
using Calretec.WinUI;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using uCoreServices;
using uCoreServices.FAL;
using uCoreServices.Interfaces;
using uPhoto;
using uPhoto.Controls;
using uStorage;
using uStorage.Data;
using uStorage.Data.Albums;
using static uStorage.DB;
using WinForms = System.Windows.Forms;

namespace Calretec.UI.Controller
{
    public class Menu
    {
        /// <summary>
        /// Shorthand for the shared application model. It is read afresh on every use, so all menus
        /// and maps below belong to whichever model is current at the time of the call.
        /// </summary>
        private static ApplicationModel M => ApplicationModel.CurrentModel;

        /// <summary>
        /// Builds the view context strip from the MENU template and wires every leaf item to
        /// MenuHandlers.Menu_Click. Each item is registered by its element name in Menu_View_Map.
        /// Calling it again replaces both the strip and the map rather than appending to them.
        /// </summary>
        internal static void Init_Menu_View()
        {
            var doc = new System.Xml.XmlDocument();
            doc.LoadXml(TR.GetTemplate(TR.CurrentLang, Lang.MENU));
            M.Menu_View_Map = new Dictionary<string, ContextMenuDesc>();
            M.Menu_Eventhandler = MenuHandlers.Menu_Click;
            M.Menu = new WinForms.ContextMenuStrip() { Font = new Font(FontFamilies.SegoeUI, 9.75f, FontStyle.Regular, GraphicsUnit.Point, 204) };
            // Every child node is cast straight to XmlElement, so the MENU template's root must
            // contain only elements; a comment or text node here makes the cast throw
            // InvalidCastException.
            foreach (System.Xml.XmlNode n in doc.DocumentElement.ChildNodes)
            {
                WinForms.ToolStripItem i = CreateMenuItem((System.Xml.XmlElement)n, M.Menu_Eventhandler, M.Menu_View_Map);
                M.Menu.Items.Add(i);
            }
        }

        /// <summary>
        /// Fills Menu_Form_Map from the MAIN_MENU template without building a visible strip. The
        /// created items are discarded, only their descriptors are kept, and no click handler is
        /// attached, so this map serves as a state store for the sync methods.
        /// </summary>
        public static void Init_Menu_Main()
        {
            System.Xml.XmlElement x = null;
            var doc = new System.Xml.XmlDocument();

            doc.LoadXml(TR.GetTemplate(TR.CurrentLang, Lang.MAIN_MENU));

            M.Menu_Form_Map = new Dictionary<string, ContextMenuDesc>();
            // Comments, whitespace and other non-element children are skipped here, unlike in
            // Init_Menu_View.
            foreach (System.Xml.XmlNode n in doc.DocumentElement.ChildNodes)
            {
                if (n is System.Xml.XmlElement && (n as System.Xml.XmlElement) != null)
                {
                    x = (n as System.Xml.XmlElement);
                }
                else
                    continue;
                CreateMenuItem(x, null, M.Menu_Form_Map);
            }

            // Adds a descriptor with no template counterpart so that syncShowHideControls can set
            // Enabled on this key without throwing. Add throws ArgumentException if the template
            // already defines an element with this name.
            M.Menu_Form_Map.Add("Menu_AlbumFlyout_CallingObject", new ContextMenuDesc() { MenuItem = new WinForms.ToolStripMenuItem() });
        }

        /// <summary>
        /// Builds the album and event-group context strip with neither check nor image margin. The
        /// handler is read from the model at this moment and subscribed by value, so
        /// Menu_AlbumFlyout_CallingObject_Eventhandler must be assigned before this runs; assigning
        /// it later does not reach these items.
        /// </summary>
        internal static void Init_Menu_Albums_or_EventGroup()
        {
            var doc = new System.Xml.XmlDocument();
            doc.LoadXml(TR.GetTemplate(TR.CurrentLang, Lang.MENU_ALBUMS_OR_EVENTSGROUP));
            M.ContextMenuMap = new Dictionary<string, ContextMenuDesc>();
            M.ContextMenu = new WinForms.ContextMenuStrip();
            M.ContextMenu.ShowCheckMargin = false;
            M.ContextMenu.ShowImageMargin = false;
            M.ContextMenu.DropShadowEnabled = true;
            foreach (System.Xml.XmlNode n in doc.DocumentElement.ChildNodes)
            {
                if (n is System.Xml.XmlElement)
                {
                    var xmlElement = n as System.Xml.XmlElement;
                    WinForms.ToolStripItem item = CreateMenuItem(n as System.Xml.XmlElement, M.Menu_AlbumFlyout_CallingObject_Eventhandler, M.ContextMenuMap);
                    M.ContextMenu.Items.Add(item);
                    // Keeps the top-level FlyoutMenu_4 item so that syncOpenWithMenu can later
                    // rebuild its drop-down with the applications able to open the selection.
                    if (xmlElement.Name == "FlyoutMenu_4")
                        M.ContextMenuItem = (WinForms.ToolStripMenuItem)item;
                }
            }
            // Placeholder entry that the context-menu sync writes to. Its ToolStripMenuItem is
            // never added to a strip, so its flags change nothing that is shown.
            M.ContextMenuMap.Add("Menu_AlbumFlyout_CallingObject", new ContextMenuDesc() { MenuItem = new WinForms.ToolStripMenuItem() });
        }

        /// <summary>
        /// Recursively turns one template element into a ToolStrip item and records it in map under
        /// the element name. A node named Separator, or one carrying a Rank attribute, becomes a
        /// separator; one with DisableSubMenu yields null, which the recursive call below drops.
        /// Any other element must have an EnText attribute, whose value is passed with the key
        /// Lang.&lt;name&gt; to TR.Get for the caption. Its name must also be unique in the map,
        /// since the final Add throws on a repeat.
        /// </summary>
        private static WinForms.ToolStripItem CreateMenuItem(System.Xml.XmlElement e, EventHandler h, Dictionary<string, ContextMenuDesc> map)
        {
            if (e.Name == "Separator" || e.Attributes[Attribute.Rank] != null)
            {
                WinForms.ToolStripSeparator result = new WinForms.ToolStripSeparator();
                // Several separators can share the name Separator, so only the first is recorded;
                // later ones are returned but left out of the map.
                if (!map.ContainsKey(e.Name))
                    map.Add(e.Name, new ContextMenuDesc() { Name = e.Name, MenuItem = result });
                return result;
            }
            if (e.Attributes[Attribute.DisableSubMenu] != null)
                return null;

            WinForms.ToolStripMenuItem y = new WinForms.ToolStripMenuItem();
            y.Text = TR.Get(string.Format("Lang.{0}", e.Name), e.Attributes[Attribute.EnText].Value);
            if (e.Attributes[Attribute.ShortcutKeys] != null)
            {
                // Enum.Parse takes Keys member names, including a comma list for combined flags: a
                // value of "Control, S" gives Ctrl+S. An unknown name throws ArgumentException and
                // stops the whole build.
                y.ShortcutKeys = (WinForms.Keys)Enum.Parse(typeof(WinForms.Keys), e.Attributes[Attribute.ShortcutKeys].Value);
            }
            if (e.Attributes[Attribute.ShortcutKeyDisplayString] != null)
            {
                y.ShortcutKeyDisplayString = e.Attributes[Attribute.ShortcutKeyDisplayString].Value;
            }
            y.Name = e.Name;
            // Children are built and registered before their parent, so a submenu's own map entry
            // comes after the entries of its items.
            foreach (System.Xml.XmlNode i in e.ChildNodes)
            {
                if (i is System.Xml.XmlElement)
                {
                    WinForms.ToolStripItem tmp = CreateMenuItem((System.Xml.XmlElement)i, h, map);
                    if (tmp != null)
                        y.DropDownItems.Add(tmp);
                }
            }
            // Only leaves receive the click handler and a Tag holding their element name, so the
            // sender's Tag identifies the command; a submenu opens its drop-down instead. When h
            // is null, as from Init_Menu_Main, adding it leaves Click with no subscriber.
            if (y.DropDownItems.Count == 0)
            {
                y.Click += h;
                y.Tag = e.Name;
            }
            // Names beginning with icon are drawn in Segoe UI Symbol at the item's existing size,
            // so their captions can hold symbol glyphs.
            if (y.Name.StartsWith("icon"))
                y.Font = new Font(FontFamilies.SegoeUISymbol, y.Font.Size);
            map.Add(e.Name, new ContextMenuDesc() { Name = e.Name, MenuItem = y });

            return y;
        }

        /// <summary>
        /// Copies view settings and the current filter into the check states of the main-menu
        /// flyout items. It reads XamlMenuItem from Menu_Form_Map entries, which must already hold
        /// a ToggleMenuFlyoutItem or RadioMenuFlyoutItem of the matching kind. A missing key throws
        /// KeyNotFoundException; a null XamlMenuItem or another type makes the as-cast yield null,
        /// and the assignment then throws NullReferenceException.
        /// </summary>
        internal static void syncFlyoutMenuCheckBoxes()
        {
            // The two Ascending radios always get opposite values. Of the six sort radios, at most
            // one is checked: the one whose SortKind equals the filter's Sort, or none for any
            // other kind. The event-title toggle is disabled in the Faces layout and while
            // Node_Photos is selected.
            var map = M.Menu_Form_Map;

            (map["FlyoutMenu_4_1"].XamlMenuItem as ToggleMenuFlyoutItem).IsChecked = uCoreServices.Settings.ProjectSettings.ViewAndSorting.Title;
            (map["FlyoutMenu_4_2"].XamlMenuItem as ToggleMenuFlyoutItem).IsChecked = uCoreServices.Settings.ProjectSettings.ViewAndSorting.Keywords;
            (map["FlyoutMenu_4_3"].XamlMenuItem as ToggleMenuFlyoutItem).IsChecked = uCoreServices.Settings.ProjectSettings.ViewAndSorting.ShowFileExtension;
            (map["FlyoutMenu_4_5"].XamlMenuItem as ToggleMenuFlyoutItem).IsChecked = uCoreServices.Settings.ProjectSettings.ViewAndSorting.Ratings;
            (map["FlyoutMenu_4_6"].XamlMenuItem as ToggleMenuFlyoutItem).IsChecked = uCoreServices.Settings.ProjectSettings.ViewAndSorting.FaceBoxes;
            (map["FlyoutMenu_4_7"].XamlMenuItem as ToggleMenuFlyoutItem).IsChecked = uCoreServices.Settings.ProjectSettings.ViewAndSorting.FullPeopleNames;
            (map["FlyoutMenu_4_8"].XamlMenuItem as ToggleMenuFlyoutItem).IsChecked = uCoreServices.Settings.ProjectSettings.ViewAndSorting.Timestamp;
            (map["FlyoutMenu_4_9"].XamlMenuItem as ToggleMenuFlyoutItem).IsChecked = uCoreServices.Settings.ProjectSettings.ViewAndSorting.Description;
            (map["FlyoutMenu_4_1_4"].XamlMenuItem as ToggleMenuFlyoutItem).IsChecked = uCoreServices.Settings.ProjectSettings.ViewAndSorting.EventTitle;
            (map["FlyoutMenu_4_1_4"].XamlMenuItem as ToggleMenuFlyoutItem).IsEnabled = (M.ScreenLayout != ScreensLayout.Faces && !(uCoreServices.DataContext.Instance.CurrentState.SelectedObject is Node_Photos));
            (map["FlyoutMenu_4_1_9"].XamlMenuItem as RadioMenuFlyoutItem).IsChecked = uCoreServices.DataContext.Instance.CurrentState.GetFilter().Ascending;
            (map["FlyoutMenu_4_2_9"].XamlMenuItem as RadioMenuFlyoutItem).IsChecked = !uCoreServices.DataContext.Instance.CurrentState.GetFilter().Ascending;

            (map["FlyoutMenu_4_1_5"].XamlMenuItem as RadioMenuFlyoutItem).IsChecked = uCoreServices.DataContext.Instance.CurrentState.GetFilter().Sort == SortKind.Date;
            (map["FlyoutMenu_4_1_6"].XamlMenuItem as RadioMenuFlyoutItem).IsChecked = uCoreServices.DataContext.Instance.CurrentState.GetFilter().Sort == SortKind.Camera;
            (map["FlyoutMenu_4_2_1"].XamlMenuItem as RadioMenuFlyoutItem).IsChecked = uCoreServices.DataContext.Instance.CurrentState.GetFilter().Sort == SortKind.FileSize;
            (map["FlyoutMenu_4_2_2"].XamlMenuItem as RadioMenuFlyoutItem).IsChecked = uCoreServices.DataContext.Instance.CurrentState.GetFilter().Sort == SortKind.Ratings;
            (map["FlyoutMenu_4_2_3"].XamlMenuItem as RadioMenuFlyoutItem).IsChecked = uCoreServices.DataContext.Instance.CurrentState.GetFilter().Sort == SortKind.Title;
            (map["FlyoutMenu_4_2_4"].XamlMenuItem as RadioMenuFlyoutItem).IsChecked = uCoreServices.DataContext.Instance.CurrentState.GetFilter().Sort == SortKind.Keywords;

            (map["mi_itemModeMenu_Keyword"].XamlMenuItem as ToggleMenuFlyoutItem).IsChecked = M.Toolbar.ViewModel.Keywords;
            (map["mi_itemModeMenu_InfoPanel"].XamlMenuItem as ToggleMenuFlyoutItem).IsChecked = M.Toolbar.ViewModel.InfoPanel;
            (map["mi_itemModeMenu_TreeView"].XamlMenuItem as ToggleMenuFlyoutItem).IsChecked = M.Toolbar.ViewModel.TreeView;
        }

        /// <summary>
        /// Applies the enable and visibility rules shared by the main menu and the album context
        /// menu to whichever map is passed. items must not be null, since its Count is read
        /// directly; an empty list turns off every rule that needs a selection. The tagged test
        /// looks only at the first item, so a mixed selection follows whichever item comes first.
        /// </summary>
        internal static void syncShowHideControls(Dictionary<string, ContextMenuDesc> xamlMenu, List<IThumbObject> items)
        {
            if (xamlMenu == null)
                return;

            // SelectionDescriptor sums up the list as flags such as allPics, allPicsAndVideos or
            // allEvents, which the rules below combine with item counts.
            var isThumb = SelectionDescriptor.Create(items);

            bool isTaggedSet = items.Count > 0 && items[0] is ITaggedObject && (items[0] as ITaggedObject).Tagged;
            bool isBuiltIn = uCoreServices.DataContext.Instance.CurrentState.SelectedObject is DbPhysical && (uCoreServices.DataContext.Instance.CurrentState.SelectedObject as DbPhysical).BuiltIn;
            bool allJpegFiles = items.All(o => o is PictureFile) && items.All(o => System.IO.Path.GetExtension((o as PictureFile).GetFullFileName())?.ToLower() == ".jpg" || System.IO.Path.GetExtension((o as PictureFile).GetFullFileName())?.ToLower() == ".jpeg");
            xamlMenu["Menu_Setup_Pictures_Rotate_L"].Enabled = Extensions.allAreMediaFiles(isThumb, items);
            // Enabled only for a non-empty selection made wholly of media, albums, folders or
            // smart albums; any other mix gives false.
            xamlMenu["Menu_Flyout_Edit_Edit_ExternalEdit"].Enabled = isThumb.allPicsAndVideos || isThumb.allAlbums || isThumb.allFolders || isThumb.allSmartAlbums ? items.Count > 0 : false;
            xamlMenu["Menu_Flyout_Edit_Mail"].Enabled = Extensions.ClipboardHasValidData();
            // Create and People_Remove work as a pair. With three untagged photos selected, Create
            // is shown and enabled while Remove is hidden. With three tagged photos, Create is
            // hidden and disabled while Remove is shown and enabled. People_Add stays visible in
            // both cases.
            xamlMenu["Menu_Flyout_Edit_Create"].Enabled = (isThumb.allPicsAndVideos && items.Count > 0) && !isTaggedSet;
            xamlMenu["Menu_Flyout_Edit_Create"].Visible = !((isThumb.allPicsAndVideos && items.Count > 0) && isTaggedSet);
            xamlMenu["Menu_Flyout_Edit_People_Add"].Enabled = isThumb.allPicsAndVideos && items.Count > 0;
            xamlMenu["Menu_Flyout_Edit_People_Add"].Visible = true;
            xamlMenu["Menu_Flyout_Edit_People_Remove"].Enabled = (isThumb.allPicsAndVideos && items.Count > 0) && isTaggedSet;
            xamlMenu["Menu_Flyout_Edit_People_Remove"].Visible = (isThumb.allPicsAndVideos && items.Count > 0) && isTaggedSet;
            // Splitting a person needs a non-empty picture selection, at least one split candidate
            // in the thumbnails view, and an Event or events group as the current object. The
            // null-conditional calls turn a missing view or candidate list into false instead of
            // an exception.
            xamlMenu["Menu_Flyout_Split_Person"].Enabled =
                (isThumb.allPics && items.Count > 0) &&
                M.GetThumbnailsView()?.GetSplitCandidates()?.Count > 0 &&
                (uCoreServices.DataContext.Instance.CurrentState.SelectedObject is Event ||
                uCoreServices.DataContext.Instance.CurrentState.SelectedObject is Node_EventsGroup
                ) && ApplicationModel.CurrentModel.GetThumbnailsView() != null;
            // Merging needs two or more events, and splitting needs two or more albums with no
            // LiveAlbum among them; a single item leaves both disabled.
            xamlMenu["Menu_Flyout_Events_Merge"].Enabled = isThumb.allEvents && items.Count > 1;
            xamlMenu["Menu_Flyout_Events_Split"].Enabled = isThumb.allAlbums && items.Count > 1 && items.OfType<LiveAlbum>().Count() == 0;
            xamlMenu["Menu_Flyout_Edit_Edit_Rotate_L"].Enabled = xamlMenu["Menu_Flyout_Edit_Edit_Rotate_R"].Enabled = (isThumb.allPics && items.Count > 0) && isThumb.allRotateable;
            // Remove is disabled when the current container is a live, web or smart album, a
            // built-in physical object, or when allJpegFiles holds. It is hidden while the trash
            // node or the safe set is current. RemoveFromAlbum appears only in the trash, so in
            // the safe set neither item shows.
            xamlMenu["Menu_Flyout_Edit_Edit_Remove"].Enabled = items.Count > 0 && !(uCoreServices.DataContext.Instance.CurrentState.SelectedObject is LiveAlbum) &&
                !(uCoreServices.DataContext.Instance.CurrentState.SelectedObject is WebAlbum) &&
                !(uCoreServices.DataContext.Instance.CurrentState.SelectedObject is SmartAlbum) &&
                !isBuiltIn && !allJpegFiles;
            xamlMenu["Menu_Flyout_Edit_Edit_Remove"].Visible = uCoreServices.DataContext.Instance.CurrentState.SelectedObject != M.TrashNode && uCoreServices.DataContext.Instance.CurrentState.SelectedObject != DBInstance.Executor.SafeSet;
            xamlMenu["Menu_Flyout_Edit_Edit_RemoveFromAlbum"].Enabled = items.Count > 0;
            xamlMenu["Menu_Flyout_Edit_Edit_RemoveFromAlbum"].Visible = uCoreServices.DataContext.Instance.CurrentState.SelectedObject == M.TrashNode;
            // Modify needs a current picture in the thumbnails layout. Scan and DetectPeople need
            // exactly one picture selected there, so selecting two pictures disables both.
            xamlMenu["Menu_Setup_Modify"].Enabled = M.ScreenLayout == ScreensLayout.Thumbnails && M.CurrentPicture != null;
            xamlMenu["Menu_Setup_Pictures_Scan"].Enabled = M.ScreenLayout == ScreensLayout.Thumbnails && isThumb.allPics && items.Count == 1;
            xamlMenu["Menu_Setup_Pictures_DetectPeople"].Enabled = M.ScreenLayout == ScreensLayout.Thumbnails && isThumb.allPics && items.Count == 1;
        }

        /// <summary>
        /// Syncs the main-menu map from the live selection, copies each descriptor's flags onto its
        /// WinUI item, and then refreshes the check states.
        /// </summary>
        internal static void syncShowHideControls()
        {
            var xamlMenu = M.Menu_Form_Map;
            if (xamlMenu == null)
                return;

            // Outside the thumbnails layout the selection is ignored and an empty list is used, so
            // every rule below that requires items evaluates to false in other layouts.
            var items = M.ScreenLayout == ScreensLayout.Thumbnails ? uPhoto.Controls.ThumbInfo.ConvertList(uCoreServices.DataContext.Instance.Selection) : new List<IThumbObject>();
            var isThumb = SelectionDescriptor.Create(items);
            // The shared rules run first; the rules after this call set the keys that only the
            // main menu has.
            syncShowHideControls(xamlMenu, items);

            xamlMenu["mi_AlbumFlyout_Rotate"].Enabled = (isThumb.allPicsAndVideos && items.Count > 0);

            xamlMenu["mi_AlbumFlyout_buildup_from_parent_folder"].Enabled = isThumb.allSmartAlbums && items.Count == 1;
            xamlMenu["mi_modeMenu_ExternalEdit"].Enabled = isThumb.allLiveAlbums && items.Count == 1;
            xamlMenu["mi_modeMenu_OpenSafe"].Enabled = isThumb.allSafes && items.Count == 1;

            xamlMenu["mi_AlbumFlyout_Publish"].Enabled = isThumb.allPicsAndVideos && items.Count > 0;
            xamlMenu["mi_AlbumFlyout_Export"].Enabled = isThumb.allPics && items.Count > 0;
            xamlMenu["mi_ExtendedClipboard_MergeToAlbum"].Enabled = M.ScreenLayout == ScreensLayout.Thumbnails;
            xamlMenu["mi_ExtendedClipboard_CreateNewAlbum"].Enabled = M.ScreenLayout == ScreensLayout.Thumbnails;
            xamlMenu["mi_ExtendedClipboard_CreateNewAlbumAndPublish"].Enabled = M.ScreenLayout == ScreensLayout.Thumbnails;
            xamlMenu["mi_modeMenu_People"].Enabled = isThumb.allPicsAndVideos && items.Count > 0;
            xamlMenu["mi_modeMenu_Pictures"].Enabled = isThumb.allPicsAndVideos && items.Count > 0;
            xamlMenu["mi_AlbumFlyout_Scan"].Enabled = isThumb.allPics && items.Count == 1;
            xamlMenu["mi_Setup_Pictures_Map"].Enabled = isThumb.allPicsAndVideos && items.Count > 0 && M.ScreenLayout == ScreensLayout.Thumbnails;
            xamlMenu["mi_Setup_Pictures_Scan"].Enabled = isThumb.allPicsAndVideos && items.Count > 0 && M.ScreenLayout == ScreensLayout.Thumbnails;
            xamlMenu["Menu_AlbumFlyout_CallingObject"].Enabled = isThumb.allPicsAndVideos && items.Count > 0 && M.ScreenLayout == ScreensLayout.Thumbnails;
            xamlMenu["mi_CreateAlbumFromFolder"].Enabled = M.ScreenLayout == ScreensLayout.Thumbnails;
            xamlMenu["mi_msgpublish_script_gottopic"].Enabled = isThumb.allEvents && items.Count == 1;
            xamlMenu["mi_msgpublish_script_flickr"].Enabled = isThumb.allPicsAndVideos && items.Count == 1 && (uCoreServices.DataContext.Instance.CurrentState.SelectedObject is Album || uCoreServices.DataContext.Instance.CurrentState.SelectedObject is Event || uCoreServices.DataContext.Instance.CurrentState.SelectedObject is SmartAlbum);
            xamlMenu["mi_AlbumFlyout_Exclude"].Enabled = isThumb.allEvents && items.Count > 0;

            var result = false;
            // The excluded-events lookup runs inside a read session. Include and Exclude share one
            // Enabled value but get opposite visibility. Include shows while the first selected
            // event is not in the excluded list, and Exclude shows while it is. With no events
            // selected the lookup is skipped, so Include shows and Exclude stays hidden.
            using (var session = new DBSessionRead(uStorage.DB.DBInstance))
            {
                result = isThumb.allEvents && items.Count > 0 && DBInstance.Executor.TimelineEvents_GetExcluded().Contains(items[0] as uStorage.Data.Event);
                xamlMenu["mi_Timeline_Include"].Enabled = isThumb.allEvents && items.Count > 0;
                xamlMenu["mi_Timeline_Include"].Visible = !result;
                xamlMenu["mi_Timeline_Exclude"].Enabled = isThumb.allEvents && items.Count > 0;
                xamlMenu["mi_Timeline_Exclude"].Visible = result;
            }

            xamlMenu["mi_AlbumFlyout_Purge"].Enabled = isThumb.allPicsAndVideos && items.Count > 0;
            xamlMenu["Menu_AlbumFlyout_SetPresentation"].Enabled = isThumb.allPics && items.Count > 0;
            xamlMenu["mi_AlbumFlyout_ExportSetting"].Enabled = isThumb.allPicsAndVideos && items.Count == 1;
            xamlMenu["Menu_AlbumFlyout_Search"].Enabled = true;
            xamlMenu["Menu_AlbumFlyout_Search"].Visible = true;
            xamlMenu["mi_AlbumFlyout_At_EventsGroup"].Visible = true;
            // Enabled for exactly one album, exactly one event, or one or more pictures;
            // Menu_Setup_At_EventsGroup then mirrors that value.
            xamlMenu["mi_AlbumFlyout_At_EventsGroup"].Enabled = isThumb.allAlbums && items.Count == 1 || isThumb.allEvents && items.Count == 1 || isThumb.allPics && items.Count > 0;
            xamlMenu["Menu_Setup_At_EventsGroup"].Enabled = xamlMenu["mi_AlbumFlyout_At_EventsGroup"].Enabled;

            //for WinUI, map controls from WF ToolStripMenuItems to WinUI MenuFlyoutItems
            foreach (var key in xamlMenu.Keys)
            {
                // Entries without a WinUI counterpart, such as the added placeholder, are skipped.
                // For the rest, Visible maps to Visible or Collapsed and Enabled maps to
                // IsEnabled.
                if (xamlMenu[key].XamlMenuItem != null)
                {
                    xamlMenu[key].XamlMenuItem.Visibility = xamlMenu[key].Visible == true ? Microsoft.UI.Xaml.Visibility.Visible : Microsoft.UI.Xaml.Visibility.Collapsed;
                    xamlMenu[key].XamlMenuItem.IsEnabled = xamlMenu[key].Enabled == true ? true : false;
                }
            }

            //handmade menu restrictions
            xamlMenu["Menu_Setup_Pictures_Map"].Visible = !ApplicationModel.CurrentModel.ScrollPanels;
            // These visibility flags hide their items while ScrollPanels is on. They are set after
            // the copy loop above, so they reach the WinUI items only through the loop of the
            // following call.
            xamlMenu["Submenu_Rotate"].Visible = !ApplicationModel.CurrentModel.ScrollPanels;
            xamlMenu["Menu_Flyout_PublishFree"].Visible = !ApplicationModel.CurrentModel.ScrollPanels;
            xamlMenu["Menu_Flyout_MyAccesses"].Visible = !ApplicationModel.CurrentModel.ScrollPanels;

            // Check states are refreshed last, after enablement and visibility.
            syncFlyoutMenuCheckBoxes();
        }

        /// <summary>
        /// Syncs the album context map for a right-click on thumbnails. items is the clicked
        /// selection, and selObj is the thumbnails view's event replacer object, used here only by
        /// the Program2 rule. At the end the flags are pushed onto the WinForms items.
        /// </summary>
        internal static void syncShowHideControls(List<IThumbObject> items, IThumbObject currentItem, IThumbObject selObj)
        {
            var xamlMenu = M.ContextMenuMap;
            if (xamlMenu == null)
                return;

            var isThumb = SelectionDescriptor.Create(items);
            syncShowHideControls(xamlMenu, items);

            bool b;
            // Split person is shown whenever an event or events group is current and a thumbnails
            // view exists, even when the shared rules left it disabled.
            b = (uCoreServices.DataContext.Instance.CurrentState.SelectedObject is Event || uCoreServices.DataContext.Instance.CurrentState.SelectedObject is Node_EventsGroup) && ApplicationModel.CurrentModel.GetThumbnailsView() != null;
            xamlMenu["Menu_Flyout_Split_Person"].Visible = b;
            xamlMenu["Menu_Flyout_Events_Merge"].Visible = items.Count > 0 && (isThumb.allEvents);
            xamlMenu["mi_AlbumFlyout_Exclude"].Enabled = items.Count > 0 && (isThumb.allEvents);

            // Exclude is shown only under the events node, while its enablement depends on the
            // selection alone.
            xamlMenu["mi_AlbumFlyout_Exclude"].Visible = uCoreServices.DataContext.Instance.CurrentState.SelectedObject is Node_Events;
            xamlMenu["mi_Events_Merge"].Visible = uCoreServices.DataContext.Instance.CurrentState.SelectedObject is uStorage.Data.Event ||
                (isThumb.allEvents && items.Count > 0) ||
                uCoreServices.DataContext.Instance.CurrentState.SelectedObject is Node_Events;

            // Open new and open parent folder appear only when the current view is an OrthoViewGL.
            b = uCoreServices.DataContext.Instance.CurrentState.View is uPhoto.Controls.OrthoViewGL;
            xamlMenu["mi_AlbumFlyout_OpenNew"].Visible = xamlMenu["mi_Files_Edit_OpenParentFolder"].Visible = b;

            xamlMenu["Edit_ExtEdit_Program1"].Enabled = true;
            xamlMenu["Edit_ExtEdit_Program1"].Visible = true;

            // Edit_ExtEditor starts each call disabled; the parent-folder block below enables it
            // only when it adds at least one entry.
            xamlMenu["Edit_ExtEditor"].Visible = true;
            xamlMenu["Edit_ExtEditor"].Enabled = false;
            // Program2 is enabled for one picture inside an album or a person, or for one event,
            // album, smart album or live album when the view supplies a replacer object.
            xamlMenu["Edit_ExtEdit_Program2"].Enabled =
                (uCoreServices.DataContext.Instance.CurrentState.SelectedObject is uStorage.Data.Albums.AlbumBase && isThumb.allPics && items.Count == 1) ||
                ((isThumb.allEvents || isThumb.allAlbums || isThumb.allSmartAlbums || isThumb.allLiveAlbums) && items.Count == 1 && selObj != null) ||
                (uCoreServices.DataContext.Instance.CurrentState.SelectedObject is uStorage.Data.Person && isThumb.allPics && items.Count == 1);

            // Chained assignment: the calling-object item and both rotate items share one
            // visibility, true for one or more pictures. The calling-object item then copies the
            // Enabled value the shared rules gave the left-rotate item.
            xamlMenu["mi_AlbumFlyout_CallingObject"].Visible =
            xamlMenu["Menu_Flyout_Edit_Edit_Rotate_L"].Visible = xamlMenu["Menu_Flyout_Edit_Edit_Rotate_R"].Visible = isThumb.allPics && items.Count > 0;
            xamlMenu["mi_AlbumFlyout_CallingObject"].Enabled = xamlMenu["Menu_Flyout_Edit_Edit_Rotate_L"].Enabled;
            xamlMenu["Menu_AlbumFlyout_SetPresentation"].Enabled = isThumb.allPics && items.Count > 0;
            // Adding to a safe needs a non-empty selection of media, albums, events or folders
            // that also passes allAreMediaFiles. The item is hidden while a safe is current, where
            // the transfers-queue item is shown in its place.
            xamlMenu["mi_Transfers_AddToSafe"].Enabled =
                                            ((isThumb.allPicsAndVideos || isThumb.allAlbums || isThumb.allEvents || isThumb.allFolders) && items.Count > 0) &&
                                                    Extensions.allAreMediaFiles(items);
            xamlMenu["mi_Transfers_AddToSafe"].Visible =
                                !(uCoreServices.DataContext.Instance.CurrentState.SelectedObject is uStorage.Data.Safe);

            xamlMenu["Menu_Flyout_Transfers_AddToTransfersSafeQueue"].Enabled = uCoreServices.DataContext.Instance.CurrentState.SelectedObject is uStorage.Data.Safe && items.Count > 0;
            xamlMenu["Menu_Flyout_Transfers_AddToTransfersSafeQueue"].Visible = uCoreServices.DataContext.Instance.CurrentState.SelectedObject is uStorage.Data.Safe;

            xamlMenu["mi_modeMenu_OpenSafe"].Enabled = isThumb.allSafes && items.Count == 1;
            xamlMenu["mi_modeMenu_OpenSafe"].Visible = isThumb.allSafes && items.Count == 1;

            xamlMenu["mi_AlbumFlyout_Scan"].Enabled = isThumb.allPics && items.Count == 1;
            xamlMenu["mi_AlbumFlyout_Publish"].Enabled = (isThumb.allPicsAndVideos && items.Count > 0);
            xamlMenu["mi_AlbumFlyout_Export"].Enabled = isThumb.allPics && items.Count > 0;
            xamlMenu["Menu_Flyout_Album_Create_Trash"].Enabled = items.Count > 0;
            xamlMenu["Menu_Flyout_Album_Create_Trash"].Visible = uCoreServices.DataContext.Instance.CurrentState.SelectedObject is Node_Trash;

            xamlMenu["mi_Transfers_SendTransfersToSafe_SendTransfersSafeQueue"].Enabled = items.Count == 1 && isThumb.allSafes;
            xamlMenu["mi_Transfers_SendTransfersToSafe_SendTransfersSafeQueue"].Visible = uCoreServices.DataContext.Instance.CurrentState.SelectedObject == DBInstance.Executor.SafeSet;

            xamlMenu["FlyoutMenu_4"].Visible = xamlMenu["mi_Export"].Visible = true;

            xamlMenu["Menu_AlbumFlyout_CallingObject"].Enabled = isThumb.allPicsAndVideos && items.Count > 0;
            xamlMenu["mi_Setup_Pictures_Map"].Enabled = isThumb.allPics && items.Count > 0;
            xamlMenu["mi_Setup_Pictures_Map"].Visible = true;
            xamlMenu["mi_Setup_Pictures_Scan"].Enabled = isThumb.allPics && items.Count > 0;
            // The scan item is shown only when the OS major version is 10 or higher.
            xamlMenu["mi_Setup_Pictures_Scan"].Visible = ApplicationModel.CurrentModel.OSVersion.Major >= 10;
            xamlMenu["mi_AlbumFlyout_ExportSetting"].Enabled = isThumb.allPicsAndVideos && items.Count == 1;
            xamlMenu["FlyoutMenu_4"].Enabled = items.Count > 0 && isThumb.allPicsAndVideos;
            xamlMenu["mi_AlbumFlyout_PublishFree"].Enabled = items.Count > 0 && isThumb.allPicsAndVideos;
            // PublishFree is hidden for live, web and smart albums, the trash, tagged items,
            // Node_Last12, search results and safes. Edit_ExtEdit then needs PublishFree enabled
            // and rechecks part of the same exclusions.
            xamlMenu["mi_AlbumFlyout_PublishFree"].Visible =
                !(uCoreServices.DataContext.Instance.CurrentState.SelectedObject is LiveAlbum) &&
                !(uCoreServices.DataContext.Instance.CurrentState.SelectedObject is WebAlbum) &&
                !(uCoreServices.DataContext.Instance.CurrentState.SelectedObject is Node_Trash) &&
                !(uCoreServices.DataContext.Instance.CurrentState.SelectedObject is SmartAlbum) &&
                !(uCoreServices.DataContext.Instance.CurrentState.SelectedObject is Node_Tagged) &&
                !(uCoreServices.DataContext.Instance.CurrentState.SelectedObject is Node_Last12) &&
                !(uCoreServices.DataContext.Instance.CurrentState.SelectedObject is Node_SearchResult) &&
                !(uCoreServices.DataContext.Instance.CurrentState.SelectedObject is uStorage.Data.Safe);
            xamlMenu["Edit_ExtEdit"].Enabled = xamlMenu["mi_AlbumFlyout_PublishFree"].Enabled &&
                (!(uCoreServices.DataContext.Instance.CurrentState.SelectedObject is LiveAlbum) &&
                !(uCoreServices.DataContext.Instance.CurrentState.SelectedObject is WebAlbum) &&
                !(uCoreServices.DataContext.Instance.CurrentState.SelectedObject is Node_Trash) &&
                !(uCoreServices.DataContext.Instance.CurrentState.SelectedObject is SmartAlbum) &&
                !(uCoreServices.DataContext.Instance.CurrentState.SelectedObject is uStorage.Data.Safe));

            xamlMenu["mi_Transfers_AddToTransfersQueue"].Enabled = isThumb.allPicsAndVideos && items.Count > 0;
            xamlMenu["mi_Transfers_AddToClipboard"].Enabled = isThumb.allPicsAndVideos && items.Count > 0;
            xamlMenu["mi_Transfers_PublishToClipboard"].Enabled = isThumb.allPicsAndVideos && items.Count > 0;

            uStorage.Data.Folder dbp;
            // The Edit_ExtEditor submenu is rebuilt on every call. Its old entries are cleared,
            // and when one picture is selected inside an album that is not an Event, one entry is
            // added per ancestor folder.
            var submenuClipboard = xamlMenu["Edit_ExtEditor"].MenuItem as WinForms.ToolStripMenuItem;
            submenuClipboard.DropDownItems.Clear();
            submenuClipboard.Enabled = false;
            if ((uCoreServices.DataContext.Instance.CurrentState.SelectedObject is uStorage.Data.Albums.AlbumBase && !(uCoreServices.DataContext.Instance.CurrentState.SelectedObject is uStorage.Data.Event))
                && isThumb.allPics && items.Count == 1) //show full path of parent folder
            {
                var album = uCoreServices.DataContext.Instance.CurrentState.SelectedObject as uStorage.Data.Albums.AlbumBase;
                using (var session = new uStorage.DBSessionRead(uStorage.DB.DBInstance))
                { dbp = uStorage.DB.DBInstance.Executor.Folder_GetParentFolderOfAlbum(album); }
                var top = uStorage.DB.DBInstance.Executor.RootFolder;
                // Walks up from the album's parent folder, adding one item per folder and stopping
                // before the root. For an album in Root/Photos/Trips the entries read Trips, then
                // Photos. A null parent also ends the walk, and each step opens its own read
                // session for the parent lookup.
                while (dbp != null)
                {
                    if (dbp == top)
                        break;
                    var r = new WinForms.ToolStripMenuItem();
                    r.Text = dbp.Name;
                    // The folder is stored in Tag for the CopyAlbumLocation click handler.
                    r.Tag = dbp;
                    r.DisplayStyle = WinForms.ToolStripItemDisplayStyle.ImageAndText;
                    r.TextImageRelation = WinForms.TextImageRelation.ImageBeforeText;
                    r.ImageScaling = WinForms.ToolStripItemImageScaling.SizeToFit;
                    var i = r;
                    i.Click += Extensions.CopyAlbumLocation;
                    submenuClipboard.DropDownItems.Add(i);
                    using (var session = new uStorage.DBSessionRead(uStorage.DB.DBInstance))
                    { dbp = uStorage.DB.DBInstance.Executor.Folder_GetParent(dbp); }
                }
                if (submenuClipboard.DropDownItems.Count > 0)
                    xamlMenu["Edit_ExtEditor"].Enabled = true;
            }

            // Copies each descriptor's flags onto its WinForms item, including separators and the
            // placeholder, so every entry in this map must have a MenuItem.
            foreach (var key in xamlMenu.Keys)
            {
                xamlMenu[key].MenuItem.Visible = xamlMenu[key].Visible;
                xamlMenu[key].MenuItem.Enabled = xamlMenu[key].Enabled;
            }
        }

        /// <summary>
        /// Shows FlyoutMenu_4 and rebuilds the open-with drop-down on M.ContextMenuItem, so
        /// Init_Menu_Albums_or_EventGroup must have run first. The entry is enabled for a non-empty
        /// selection made only of pictures and videos. Otherwise it is disabled, and its earlier
        /// entries remain.
        /// </summary>
        internal static void syncOpenWithMenu(List<IThumbObject> items)
        {
            var xamlMenu = M.ContextMenuMap;
            var isThumb = SelectionDescriptor.Create(items);
            xamlMenu["FlyoutMenu_4"].Visible = xamlMenu["mi_Export"].Visible = true;

            if (items.Count > 0 && isThumb.allPicsAndVideos)
            {
                xamlMenu["FlyoutMenu_4"].Enabled = true;
                var submenu = M.ContextMenuItem;
                submenu.DropDownItems.Clear();
                var apps = new List<FileAssociations.AssociationDescriptor>();
                // Configured application paths come first; a path that GetApplicationDescriptor
                // cannot resolve returns null and is dropped.
                foreach (string path in uCoreServices.Settings.ProjectSettings.ApplicationsToEdit.ApplicationPaths)
                {
                    var app = FileAssociations.GetApplicationDescriptor(path);
                    if (app != null)
                        apps.Add(app);
                }
                // Only the first item's file decides which default associations are added. If that
                // item is not an IPictureFile, the drop-down stays cleared and empty while the
                // entry remains enabled.
                if (items[0] is IPictureFile)
                {
                    // The extension is lowercased before the association lookup and is also kept
                    // as the set-default item's Tag.
                    string extension = new FileInfoExt((items[0] as IPictureFile).GetFullFileName()).Extension.ToLower();
                    if (!uCoreServices.Settings.ProjectSettings.ApplicationsToEdit.HideDefaultPrograms)
                        apps.AddRange(FileAssociations.GetAssociations(extension));

                    foreach (var app in apps)
                    {
                        var r = new WinForms.ToolStripMenuItem();
                        r.Text = app.AppName;
                        r.Tag = app;
                        r.DisplayStyle = WinForms.ToolStripItemDisplayStyle.ImageAndText;
                        r.TextImageRelation = WinForms.TextImageRelation.ImageBeforeText;
                        r.ImageScaling = WinForms.ToolStripItemImageScaling.SizeToFit;
                        r.Click += Extensions.OpenWithApplication;
                        // Icons are looked up by application name; an application with no cached
                        // icon is shown as text only.
                        if (FileAssociations.Icons.ContainsKey(app.AppName))
                            r.Image = FileAssociations.Icons[app.AppName];
                        submenu.DropDownItems.Add(r);
                    }

                    // The application entries are followed by a separator and two fixed commands:
                    // one edits the applications list, the other sets the default editor for this
                    // extension.
                    submenu.DropDownItems.Add(new WinForms.ToolStripSeparator());

                    var change = new WinForms.ToolStripMenuItem();
                    change.Text = TR.General.Add_Change_applications_list;
                    change.Click += Extensions.EditApplicationsList;
                    submenu.DropDownItems.Add(change);

                    var setDefault = new WinForms.ToolStripMenuItem();
                    setDefault.Text = TR.General.Set_Default_Editor;
                    setDefault.Click += Extensions.SetDefaultEditor;
                    setDefault.Tag = extension;
                    submenu.DropDownItems.Add(setDefault);
                    return;
                }
            }
            else
            {
                xamlMenu["FlyoutMenu_4"].Enabled = false;
            }
        }

        /// <summary>
        /// Runs the full main-menu sync. syncShowHideControls already ends with the check-box pass,
        /// which then runs a second time here.
        /// </summary>
        internal static void syncMenu()
        {
            syncShowHideControls();
            syncFlyoutMenuCheckBoxes();
        }

        /// <summary>
        /// The toggles below each flip one view setting and then call
        /// ViewChangeHandler.Menu_ProcessViewChange to refresh the display.
        /// </summary>
        internal static void syncViewAndSortingPictures()
        {
            // Each toggle writes the setting before the refresh, so the display and the next
            // syncFlyoutMenuCheckBoxes both read the new value.
            uCoreServices.Settings.ProjectSettings.ViewAndSorting.Title = !uCoreServices.Settings.ProjectSettings.ViewAndSorting.Title;
            ViewChangeHandler.Menu_ProcessViewChange();
        }

        internal static void syncViewAndSorting_Keywords()
        {
            uCoreServices.Settings.ProjectSettings.ViewAndSorting.Keywords = !uCoreServices.Settings.ProjectSettings.ViewAndSorting.Keywords;
            ViewChangeHandler.Menu_ProcessViewChange();
        }

        internal static void syncViewAndSorting_showFileExtension()
        {
            uCoreServices.Settings.ProjectSettings.ViewAndSorting.ShowFileExtension = !uCoreServices.Settings.ProjectSettings.ViewAndSorting.ShowFileExtension;
            ViewChangeHandler.Menu_ProcessViewChange();
        }

        internal static void syncViewAndSorting_timestamp()
        {
            uCoreServices.Settings.ProjectSettings.ViewAndSorting.Timestamp = !uCoreServices.Settings.ProjectSettings.ViewAndSorting.Timestamp;
            ViewChangeHandler.Menu_ProcessViewChange();
        }

        internal static void syncViewAndSorting_Description()
        {
            uCoreServices.Settings.ProjectSettings.ViewAndSorting.Description = !uCoreServices.Settings.ProjectSettings.ViewAndSorting.Description;
            ViewChangeHandler.Menu_ProcessViewChange();
        }

        internal static void syncViewAndSorting_FaceBoxes()
        {
            uCoreServices.Settings.ProjectSettings.ViewAndSorting.FaceBoxes = !uCoreServices.Settings.ProjectSettings.ViewAndSorting.FaceBoxes;
            ViewChangeHandler.Menu_ProcessViewChange();
        }

        internal static void syncViewAndSorting_FullPeopleNames()
        {
            uCoreServices.Settings.ProjectSettings.ViewAndSorting.FullPeopleNames = !uCoreServices.Settings.ProjectSettings.ViewAndSorting.FullPeopleNames;
            ViewChangeHandler.Menu_ProcessViewChange();
        }

        internal static void syncViewAndSorting_ratings()
        {
            uCoreServices.Settings.ProjectSettings.ViewAndSorting.Ratings = !uCoreServices.Settings.ProjectSettings.ViewAndSorting.Ratings;
            ViewChangeHandler.Menu_ProcessViewChange();
        }

        /// <summary>
        /// Handles a right-click on thumbnails: it stores the clicked thumb and the thumb list on
        /// the model, computes the context map's flags, rebuilds the open-with drop-down, copies
        /// the flags onto the WinUI flyout and shows it at the pointer.
        /// </summary>
        internal static void ShowContextMenu(IEnumerable<ThumbInfo> thumbs, ThumbInfo currentThumb, object sender, PointerRoutedEventArgs e, IContextMenu contextMenu)
        {
            M.CurrentThumb = currentThumb;
            M.ThumbInfos = thumbs.ToList();
            var items = ThumbInfo.ConvertList(thumbs);
            IThumbObject currentItem = currentThumb != null ? currentThumb.DBObject : null;
            // The view or its view model may be missing; selObj is then null, which turns off the
            // Program2 rule for events and albums.
            IThumbObject selObj = ApplicationModel.CurrentModel.GetThumbnailsView()?.ViewModel?.EventReplacerObject;
            syncShowHideControls(items, currentItem, selObj);
            syncOpenWithMenu(items);

            var xamlMenu = M.ContextMenuMap;
            // Visits only top-level MenuFlyoutItems and the direct children of MenuFlyoutSubItems,
            // and only those whose Tag is a string; deeper levels and untagged items keep their
            // state. Each string Tag must be a ContextMenuMap key, or the indexer throws
            // KeyNotFoundException. The cast expects contextMenu.MenuFlyout to be a MenuFlyout.
            foreach (MenuFlyoutItemBase itemBase in (contextMenu.MenuFlyout as MenuFlyout).Items)
            {
                if (itemBase is MenuFlyoutItem flyoutItem)
                {
                    if (flyoutItem.Tag is string key)
                    {
                        flyoutItem.IsEnabled = xamlMenu[key].Enabled;
                        flyoutItem.Visibility = xamlMenu[key].Visible ? Microsoft.UI.Xaml.Visibility.Visible : Microsoft.UI.Xaml.Visibility.Collapsed;
                    }
                }
                else if (itemBase is MenuFlyoutSubItem subItem)
                {
                    foreach (MenuFlyoutItemBase subBase in subItem.Items)
                    {
                        if (subBase is MenuFlyoutItem subFlyoutItem && subFlyoutItem.Tag is string subKey)
                        {
                            subFlyoutItem.IsEnabled = xamlMenu[subKey].Enabled;
                            subFlyoutItem.Visibility = xamlMenu[subKey].Visible ? Microsoft.UI.Xaml.Visibility.Visible : Microsoft.UI.Xaml.Visibility.Collapsed;
                        }
                    }
                }
            }

            // The pointer position is taken relative to sender, which is expected to be a
            // FrameworkElement, and the flyout opens at that point inside it.
            var element = sender as FrameworkElement;
            contextMenu.Show(element, e.GetCurrentPoint(element).Position);
        }
    }
}
