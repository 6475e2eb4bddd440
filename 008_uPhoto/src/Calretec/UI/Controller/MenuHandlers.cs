using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Media.Imaging;
using Calretec.Models;
using uCoreServices.Logger;
using uPhoto.Controls;
using uPhoto.Settings;

namespace Calretec.UI.Controller
{
    /// <summary>
    /// The template names Menu and the navigation bar read from &lt;StartupPath&gt;/lang/&lt;language&gt;/.
    /// The files ship with the program (008_uPhoto/lang/en/).
    /// </summary>
    public static class Lang
    {
        /// <summary>The view context menu (Menu.Init_Menu_View).</summary>
        public const string MENU = "menu_view.xml";
        /// <summary>
        /// The main menu (Menu.Init_Menu_Main). The navigation bar's menu strip reads the same
        /// template under the hidden-string name CalvazoViewModel.BuildShell gives it, so the file
        /// carries that name (the id's digits, as the hidden-string helpers return it).
        /// </summary>
        public static readonly string MAIN_MENU = StringLookup.ect(1614658715);
        /// <summary>The album and event-group context menu (Menu.Init_Menu_Albums_or_EventGroup).</summary>
        public const string MENU_ALBUMS_OR_EVENTSGROUP = "menu_albums.xml";
    }

    /// <summary>
    /// The attributes a menu template element may carry. The element's name is the item's name:
    /// the key of its ContextMenuDesc and what MenuHandlers dispatches on.
    /// </summary>
    public static class Attribute
    {
        /// <summary>English text, used when the language has no "Lang.&lt;name&gt;" entry.</summary>
        public const string EnText = "EnText";
        /// <summary>Any element with it becomes a separator.</summary>
        public const string Rank = "Rank";
        /// <summary>The element and its children are left out of the menu.</summary>
        public const string DisableSubMenu = "DisableSubMenu";
        /// <summary>WinForms Keys names, comma separated ("Control, S").</summary>
        public const string ShortcutKeys = "ShortcutKeys";
        public const string ShortcutKeyDisplayString = "ShortcutKeyDisplayString";
        /// <summary>"Toggle" or "Radio": the kind of WinUI flyout item the navigation bar makes.</summary>
        public const string Kind = "Kind";
        /// <summary>The group of a "Radio" item (default: its parent's name).</summary>
        public const string Group = "Group";
    }

    /// <summary>
    /// The dispatcher between the menus/toolbar and the handlers: a menu item's name (its Tag) or a
    /// toolbar ContextItem reaches the Action_* handler of the same name, or the handler the
    /// table below names for the items the menu sync code knows by their own names.
    /// </summary>
    public static class MenuHandlers
    {
        /// <summary>The classes whose Action_* methods the menus reach.</summary>
        private static readonly Type[] HandlerTypes =
        {
            typeof(ActionHandlers), typeof(ImageActions), typeof(ImportActions), typeof(ExportActions),
            typeof(SafeCommands), typeof(ViewCommands), typeof(ViewMenuActions), typeof(Library),
            typeof(ShellActions)
        };

        /// <summary>Menu items whose name is not a handler's name, and the handler each one runs.</summary>
        internal static readonly Dictionary<string, string> ItemHandlers = new Dictionary<string, string>
        {
            // Shared by the main menu and the album/event-group menu.
            { "Menu_Setup_Pictures_Rotate_L", "RotateLeft" },
            { "Menu_Flyout_Edit_Edit_Rotate_L", "RotateLeft" },
            { "Menu_Flyout_Edit_Edit_Rotate_R", "RotateRight" },
            { "mi_AlbumFlyout_Rotate", "RotateRight" },
            { "Menu_Flyout_Edit_Edit_ExternalEdit", "Edit" },
            { "Menu_Flyout_Edit_Mail", "Paste" },
            { "Menu_Flyout_Edit_Create", "FlagPhoto" },
            { "Menu_Flyout_Edit_People_Add", "FavoritePhoto" },
            { "Menu_Flyout_Edit_People_Remove", "DropFlagPhoto" },
            { "Menu_Flyout_Split_Person", "SplitEvent" },
            { "Menu_Flyout_Events_Merge", "MergeEvents" },
            { "Menu_Flyout_Events_Split", "MergeAlbums" },
            { "Menu_Flyout_Edit_Edit_Remove", "MoveToTrash" },
            { "Menu_Flyout_Edit_Edit_RemoveFromAlbum", "RemoveFromTrash" },
            { "Menu_Setup_Modify", "EditWithDefaultProgram" },
            { "Menu_Setup_Pictures_Scan", "ShowExifProperties" },
            { "Menu_Setup_Pictures_DetectPeople", "BibaDebug2" },
            // Main menu.
            { "mi_AlbumFlyout_buildup_from_parent_folder", "EditSmartAlbum" },
            { "mi_modeMenu_ExternalEdit", "EditLiveAlbum" },
            { "mi_modeMenu_OpenSafe", "OpenSafe" },
            { "mi_AlbumFlyout_Publish", "Share" },
            { "mi_AlbumFlyout_Export", "ExportToDisc" },
            { "mi_ExtendedClipboard_MergeToAlbum", "Paste" },
            { "mi_ExtendedClipboard_CreateNewAlbum", "NewAlbumFromSelection" },
            { "mi_ExtendedClipboard_CreateNewAlbumAndPublish", "MovePhotosToNewAlbum" },
            { "mi_modeMenu_People", "Menu_FaceBoxes" },
            { "mi_modeMenu_Pictures", "Photos_SlideshowRun" },
            { "mi_AlbumFlyout_Scan", "ShowExifProperties" },
            { "mi_Setup_Pictures_Map", "Places_RemoveLocations" },
            { "Menu_Setup_Pictures_Map", "Places_RemoveLocations" },
            { "mi_Setup_Pictures_Scan", "ShareImagesWin10" },
            { "mi_CreateAlbumFromFolder", "NewAlbum" },
            { "mi_msgpublish_script_gottopic", "ConvertToAlbum" },
            { "mi_msgpublish_script_flickr", "FlickrImages" },
            { "mi_AlbumFlyout_Exclude", "HideFromTimeline" },
            { "mi_Timeline_Include", "RestoreToTimeline" },
            { "mi_Timeline_Exclude", "HideFromTimeline" },
            { "mi_AlbumFlyout_Purge", "Photos_DeleteFromDisk" },
            { "Menu_AlbumFlyout_SetPresentation", "Photos_SlideshowRun" },
            { "mi_AlbumFlyout_ExportSetting", "AdjustDateAndTime" },
            { "Menu_AlbumFlyout_Search", "FindRelatedEventsAlbums" },
            { "mi_AlbumFlyout_At_EventsGroup", "CreateEvent" },
            { "Menu_Setup_At_EventsGroup", "CreateEvent" },
            { "Menu_Flyout_PublishFree", "Share" },
            { "Menu_Flyout_MyAccesses", "Settings_Accounts" },
            { "FlyoutMenu_4_1", "Menu_Title" },
            { "FlyoutMenu_4_2", "Menu_Keywords" },
            { "FlyoutMenu_4_3", "Menu_ShowFileExtension" },
            { "FlyoutMenu_4_5", "Menu_ShowRating" },
            { "FlyoutMenu_4_6", "Menu_FaceBoxes" },
            { "FlyoutMenu_4_7", "Menu_FullPeopleNames" },
            { "FlyoutMenu_4_8", "Menu_Timestamp" },
            { "FlyoutMenu_4_9", "Menu_Description" },
            { "FlyoutMenu_4_1_4", "Menu_EventTitles" },
            { "FlyoutMenu_4_1_9", "Menu_Ascending" },
            { "FlyoutMenu_4_2_9", "Menu_Descending" },
            { "FlyoutMenu_4_1_5", "Menu_SortByDate" },
            { "FlyoutMenu_4_1_6", "Menu_SortByCamera" },
            { "FlyoutMenu_4_2_1", "Menu_SortByFileSize" },
            { "FlyoutMenu_4_2_2", "Menu_SortByRating" },
            { "FlyoutMenu_4_2_3", "Menu_SortByTitle" },
            { "FlyoutMenu_4_2_4", "Menu_SortByKeywords" },
            { "mi_itemModeMenu_Keyword", "View_KeywordsPanel" },
            { "mi_itemModeMenu_InfoPanel", "View_InfoPanel" },
            { "mi_itemModeMenu_TreeView", "View_MyCollectionPanel" },
            // Album and event-group menu.
            { "Edit_ExtEdit", "EditWithDefaultProgram" },
            { "Edit_ExtEdit_Program1", "Edit" },
            { "Edit_ExtEdit_Program2", "MakeKeyPhotoContext" },
            { "mi_Export", "ExportToDisc" },
            { "mi_AlbumFlyout_CallingObject", "MakeKeyPhotoContext" },
            { "mi_Events_Merge", "MergeEvents" },
            { "mi_AlbumFlyout_OpenNew", "Fullscreen" },
            { "mi_Files_Edit_OpenParentFolder", "OpenInExplorer" },
            { "mi_Transfers_AddToSafe", "Protect" },
            { "Menu_Flyout_Transfers_AddToTransfersSafeQueue", "Unprotect" },
            { "mi_Transfers_SendTransfersToSafe_SendTransfersSafeQueue", "EditSafe" },
            { "Menu_Flyout_Album_Create_Trash", "RestoreFromTrash" },
            { "mi_AlbumFlyout_PublishFree", "Share" },
            { "mi_Transfers_AddToTransfersQueue", "Copy" },
            { "mi_Transfers_AddToClipboard", "Cut" },
            { "mi_Transfers_PublishToClipboard", "EmailImages" }
        };

        /// <summary>Handlers that take arguments, with the arguments a menu click passes.</summary>
        private static readonly Dictionary<string, Action> Special = new Dictionary<string, Action>
        {
            { "RotateLeft", () => ThumbnailRotation.Toolbar_Rotate(Rotation.Rotate270) },
            { "RotateRight", () => ThumbnailRotation.Toolbar_Rotate(Rotation.Rotate90) },
            { "MovePhotosTo", () => ActionHandlers.Action_MovePhotosTo(true, true) },
            { "Settings", () => _ = ActionHandlers.Action_Settings(SettingTypeEnum.General, AccountType.None) },
            { "Settings_Accounts", () => _ = ActionHandlers.Action_Settings(SettingTypeEnum.Accounts, AccountType.None) }
        };

        private static Dictionary<string, MethodInfo> actions;

        /// <summary>Every Action_* method of the handler classes, by name without the prefix.</summary>
        internal static Dictionary<string, MethodInfo> Actions
        {
            get
            {
                if (actions == null)
                {
                    var found = new Dictionary<string, MethodInfo>();
                    foreach (Type type in HandlerTypes)
                    {
                        foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            // Only handlers a click can call: every parameter has a default.
                            if (method.Name.StartsWith("Action_") && method.GetParameters().All(p => p.IsOptional) && !found.ContainsKey(method.Name.Substring(7)))
                                found.Add(method.Name.Substring(7), method);
                        }
                    }
                    actions = found;
                }
                return actions;
            }
        }

        /// <summary>
        /// The handler a menu item or toolbar command runs, or null when none is defined for it.
        /// </summary>
        internal static Action Resolve(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            string handler = ItemHandlers.TryGetValue(name, out string mapped) ? mapped : name;
            if (handler.StartsWith("Action_"))
                handler = handler.Substring(7);
            if (Special.TryGetValue(handler, out Action special))
                return special;
            if (!Actions.TryGetValue(handler, out MethodInfo method))
                return null;
            return () =>
            {
                // ShellActions' handlers are instance methods of the model's ShellActions.
                object target = method.IsStatic ? null : ApplicationModel.CurrentModel?.ImportModel;
                if (!method.IsStatic && target == null)
                    return;
                method.Invoke(target, method.GetParameters().Select(p => p.DefaultValue).ToArray());
            };
        }

        /// <summary>
        /// The click of every menu leaf: sender is the WinForms item (its Tag holds the element
        /// name) or the name itself (WinUI flyout items pass their Tag).
        /// </summary>
        public static void Menu_Click(object sender, EventArgs e)
        {
            string name = sender is System.Windows.Forms.ToolStripItem item ? item.Tag as string ?? item.Name : sender as string;
            Action action = Resolve(name);
            if (action == null)
            {
                Logger.Append("No handler for menu item " + name);
                return;
            }
            action();
            Menu.syncShowHideControls();
        }

        /// <summary>A toolbar button: the handler of the same name as its command.</summary>
        public static void Toolbar_Click(ContextItem item)
        {
            Action action = item switch
            {
                ContextItem.RotateClockwise => Special["RotateRight"],
                ContextItem.RotateCounterClockwise => Special["RotateLeft"],
                ContextItem.FullScreen => Resolve("Fullscreen"),
                ContextItem.SlideShow => Resolve("Photos_SlideshowRun"),
                ContextItem.PrintImages => Resolve("PrintImage"),
                _ => Resolve(item.ToString())
            };
            if (action == null)
            {
                Logger.Append("No handler for toolbar command " + item);
                return;
            }
            action();
        }
    }
}
