/*
 * Holds the toolbar's state and builds its buttons from that state. ToolbarViewModel keeps one
 * ToolButton per command in Toolbar_buttons, plus the panel flags. Toolbar makes a Button for each
 * command in Commands order, stores it on the matching ToolButton, and routes its click to
 * MenuHandlers.Toolbar_Click. The three toggles call the ShowHide methods, which update a flag,
 * apply it to the shell, keyword panel or frame, and raise Changed. Toolbar's Sync copies the
 * state back onto the controls. Sync runs only on Changed, so the buttons show no text until
 * something raises it, such as Translate.
 */
using System.Collections.Generic;
using Calretec.Models;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using uPhoto;
using uPhoto.Controls;

namespace Calretec.WinUI
{
    /// <summary>
    /// State of the toolbar: its command buttons (one per ContextItem, each reaching the handler of
    /// the same name through MenuHandlers) and the four panel switches.
    /// </summary>
    public class ToolbarViewModel
    {
        /// <summary>The commands the toolbar offers, in display order.</summary>
        internal static readonly ContextItem[] Commands =
        {
            ContextItem.ImportToLibrary,
            ContextItem.SplitEvent,
            ContextItem.MergeEvents,
            ContextItem.FlagPhoto,
            ContextItem.DropFlagPhoto,
            ContextItem.FavoritePhoto,
            ContextItem.DropFavoritePhoto,
            ContextItem.RotateCounterClockwise,
            ContextItem.RotateClockwise,
            ContextItem.MakeKeyPhotoContext,
            ContextItem.Protect,
            ContextItem.Unprotect,
            ContextItem.MoveToTrash,
            ContextItem.RestoreFromTrash,
            ContextItem.RemoveFromTrash,
            ContextItem.Toolbar_EditWithExternal,
            ContextItem.EmailImages,
            ContextItem.ShareImagesWin10,
            ContextItem.FlickrImages,
            ContextItem.FlickrSynchronizeSet,
            ContextItem.PrintImages,
            ContextItem.SlideShow,
            ContextItem.FullScreen
        };

        /// <summary>
        /// Filled in the constructor with one enabled, visible ToolButton per command. Toolbar
        /// later sets each entry's Button. The indexer is used, so a repeated command would
        /// overwrite its entry rather than throw.
        /// </summary>
        public Dictionary<ContextItem, ToolButton> Toolbar_buttons = new Dictionary<ContextItem, ToolButton>();

        /// <summary>
        /// TreeView starts true, matching MainShell's left column, which starts 260 wide. Keywords
        /// and InfoPanel start false.
        /// </summary>
        public bool TreeView { get; private set; } = true;
        public bool Keywords { get; private set; }
        public bool InfoPanel { get; private set; }
        /// <summary>
        /// Unlike the other flags, Filmstrip has a public setter, and setting it raises no Changed.
        /// </summary>
        public bool Filmstrip { get; set; } = true;

        public ToolbarViewModel()
        {
            foreach (ContextItem item in Commands)
                Toolbar_buttons[item] = new ToolButton { ItemType = item, Enabled = true, Visible = true };
        }

        /// <summary>Raised after a button's text, state or a panel switch changed.</summary>
        public event System.Action Changed;

        public void ShowHideTreeview(bool show)
        {
            TreeView = show;
            // Both null-conditionals let this run before a model or shell exists; the flag and
            // Changed still update.
            ApplicationModel.CurrentModel?.MainShell?.ShowLeftPanel(show);
            Changed?.Invoke();
        }

        public void ShowHideKeywords(bool show)
        {
            Keywords = show;
            // When no keyword panel exists yet, only the flag changes, and nothing here applies it
            // later.
            if (KeywordPanelHelpers.KeywordPanel != null)
                KeywordPanelHelpers.KeywordPanel.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
            Changed?.Invoke();
        }

        public void ShowHideInfoPanel(bool show)
        {
            InfoPanel = show;
            var frame = ApplicationModel.CurrentModel?.Frame;
            // With no frame, only the flag changes, as with the keywords switch.
            if (frame != null)
                frame.InfoPanel.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
            Changed?.Invoke();
        }

        /// <summary>Sets each button's text and hint in the current language.</summary>
        public void Translate()
        {
            foreach (ToolButton button in Toolbar_buttons.Values)
            {
                button.Text = TextOf(button.ItemType);
                // The hint is always the same text as the label.
                button.Hint = button.Text;
            }
            Changed?.Invoke();
        }

        /// <summary>
        /// Both rotate commands share the Rotate text. Any item not listed falls back to its enum
        /// name.
        /// </summary>
        internal static string TextOf(ContextItem item) => item switch
        {
            ContextItem.ImportToLibrary => TR.Tooltips.Add_new_item_to_the_Library,
            ContextItem.SplitEvent => TR.Toolbar.Split,
            ContextItem.MergeEvents => TR.Toolbar.Merge,
            ContextItem.FlagPhoto => TR.Toolbar.Flag,
            ContextItem.DropFlagPhoto => TR.Toolbar.Drop_flag,
            ContextItem.FavoritePhoto => TR.Toolbar.Favorite,
            ContextItem.DropFavoritePhoto => TR.Toolbar.DropFavorite,
            ContextItem.RotateClockwise or ContextItem.RotateCounterClockwise => TR.Toolbar.Rotate,
            ContextItem.MakeKeyPhotoContext => TR.Toolbar.Cover,
            ContextItem.Protect => TR.Toolbar.Protect,
            ContextItem.Unprotect => TR.Toolbar.Release,
            ContextItem.MoveToTrash => TR.Toolbar.Trash,
            ContextItem.RestoreFromTrash => TR.Toolbar.Restore,
            ContextItem.RemoveFromTrash => TR.Toolbar.Delete,
            ContextItem.Toolbar_EditWithExternal => TR.Toolbar.Edit,
            ContextItem.EmailImages => TR.Toolbar.Email,
            ContextItem.ShareImagesWin10 => TR.Toolbar.Share,
            ContextItem.FlickrImages => TR.Toolbar.Flickr,
            ContextItem.FlickrSynchronizeSet => TR.Toolbar.FlickrSynchronize,
            ContextItem.PrintImages => TR.Toolbar.Print,
            ContextItem.SlideShow => TR.Toolbar.Slideshow,
            ContextItem.FullScreen => TR.Tooltips.Fullscreen_Enter,
            _ => item.ToString()
        };
    }

    /// <summary>
    /// The command bar under the title bar: one button per toolbar command, and toggle buttons for
    /// the navigation tree, keywords and info panels.
    /// </summary>
    public sealed class Toolbar : UserControl
    {
        /// <summary>
        /// Placed inside a horizontally scrolling ScrollViewer, so buttons that overflow the width
        /// scroll instead of being clipped.
        /// </summary>
        private readonly StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 4 };
        private readonly Dictionary<ContextItem, Button> buttons = new Dictionary<ContextItem, Button>();
        private readonly ToggleButton treeToggle = new ToggleButton();
        private readonly ToggleButton keywordsToggle = new ToggleButton();
        private readonly ToggleButton infoToggle = new ToggleButton();

        public Toolbar()
        {
            foreach (ContextItem item in ToolbarViewModel.Commands)
            {
                var button = new Button { Tag = item };
                // The command is read back from the button's Tag, set just above.
                button.Click += (s, _) => Calretec.UI.Controller.MenuHandlers.Toolbar_Click((ContextItem)((Button)s).Tag);
                buttons[item] = button;
                ViewModel.Toolbar_buttons[item].Button = button;
                panel.Children.Add(button);
            }
            // The toggle has already flipped IsChecked when Click runs, so the new state is
            // passed. A null (indeterminate) state counts as hidden.
            treeToggle.Click += (_, _) => ViewModel.ShowHideTreeview(treeToggle.IsChecked == true);
            keywordsToggle.Click += (_, _) => ViewModel.ShowHideKeywords(keywordsToggle.IsChecked == true);
            infoToggle.Click += (_, _) => ViewModel.ShowHideInfoPanel(infoToggle.IsChecked == true);
            panel.Children.Add(treeToggle);
            panel.Children.Add(keywordsToggle);
            panel.Children.Add(infoToggle);
            // Subscribed after all buttons are in the dictionary, so each Sync finds every button.
            ViewModel.Changed += Sync;
            Content = new ScrollViewer { Content = panel, HorizontalScrollBarVisibility = ScrollBarVisibility.Auto, VerticalScrollBarVisibility = ScrollBarVisibility.Disabled };
        }

        /// <summary>
        /// This property initializer runs before the constructor body, so ViewModel is ready inside
        /// it.
        /// </summary>
        public ToolbarViewModel ViewModel { get; } = new ToolbarViewModel();

        /// <summary>Copies the view model's texts, states and switches to the buttons.</summary>
        private void Sync()
        {
            foreach (KeyValuePair<ContextItem, Button> pair in buttons)
            {
                // Both dictionaries are filled from Commands, so this lookup finds every key.
                ToolButton state = ViewModel.Toolbar_buttons[pair.Key];
                pair.Value.Content = state.Text;
                ToolTipService.SetToolTip(pair.Value, state.Hint);
                pair.Value.IsEnabled = state.Enabled;
                pair.Value.Visibility = state.Visible ? Visibility.Visible : Visibility.Collapsed;
            }
            treeToggle.Content = TR.Tooltips.Show_Hide_Collection;
            keywordsToggle.Content = TR.Tooltips.Show_Hide_Keywords_Panel;
            infoToggle.Content = TR.Tooltips.Show_Hide_Properties_Panel;
            // Setting IsChecked from code raises no Click, so Sync does not loop back into the
            // ShowHide methods.
            treeToggle.IsChecked = ViewModel.TreeView;
            keywordsToggle.IsChecked = ViewModel.Keywords;
            infoToggle.IsChecked = ViewModel.InfoPanel;
        }
    }
}
