/*
 * Keeps the library management window's values and button actions in a context object and builds
 * the window from it in code. The window's properties write both to the context and to the shown
 * text blocks, so a controller can change a value before or while the window is open. ShowAsync
 * copies the context values into the text blocks, adds one labelled row per value and one button
 * per action, and returns a task that completes when the window closes.
 */
using System;
using System.Threading.Tasks;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using uPhoto;

namespace Calretec.WinUI.LibraryManage
{
    /// <summary>
    /// What the library management window shows and the actions its buttons take
    /// (Calretec.UI.Controller.Library.Action_Library_Manage fills it).
    /// </summary>
    public class LibraryManageContext
    {
        public string LibrarySize { get; set; }
        public string AccountName { get; set; }
        public string DatabasePath { get; set; }
        public string StoragePath { get; set; }
        /// <summary>
        /// Sets only whether Remove starts enabled; AccountName can disable it later, and nothing
        /// here enables it again.
        /// </summary>
        public bool CanRemoveAccount { get; set; }
        /// <summary>
        /// Any action may be null: its button is still shown and does nothing when clicked.
        /// </summary>
        public Action RemoveAccount { get; set; }
        public Action ChangeDatabasePath { get; set; }
        public Action ChangeStoragePath { get; set; }
        public Action ForgetNotExistingThumbnails { get; set; }
        public Action RescanFiles { get; set; }
        public Action RemoveEmptyEvents { get; set; }
        public Action CopyLibrary { get; set; }
        public Action ClearLibrary { get; set; }
    }

    /// <summary>
    /// The library management window, written in code in its plainest form: the library's size,
    /// account, database and photo store locations, and one button per action of the context.
    /// The controller updates the shown values while it is open.
    /// </summary>
    public sealed class LibraryManageWindow
    {
        private readonly LibraryManageContext context;
        private readonly TextBlock sizeText = new TextBlock();
        private readonly TextBlock accountText = new TextBlock();
        private readonly TextBlock databaseText = new TextBlock { TextWrapping = TextWrapping.Wrap };
        private readonly TextBlock storageText = new TextBlock { TextWrapping = TextWrapping.Wrap };
        /// <summary>
        /// Null until ShowAsync builds the panel, which is why AccountName checks it before
        /// disabling.
        /// </summary>
        private Button removeAccountButton;

        public LibraryManageWindow(LibraryManageContext context)
        {
            this.context = context;
        }

        public string LibrarySize
        {
            get => context.LibrarySize;
            // A null value shows as empty text, while the context keeps the null.
            set { context.LibrarySize = value; sizeText.Text = value ?? string.Empty; }
        }

        public string AccountName
        {
            get => context.AccountName;
            set
            {
                context.AccountName = value;
                accountText.Text = value ?? string.Empty;
                // The account is gone once its name is the "no account" text.
                if (removeAccountButton != null && value == TR.Account.no_registered_account)
                    removeAccountButton.IsEnabled = false;
            }
        }

        public string DBPath
        {
            get => context.DatabasePath;
            set { context.DatabasePath = value; databaseText.Text = value ?? string.Empty; }
        }

        public string StoragePath
        {
            get => context.StoragePath;
            set { context.StoragePath = value; storageText.Text = value ?? string.Empty; }
        }

        /// <summary>Opens the window and completes when it is closed.</summary>
        public Task ShowAsync(nint owner, ElementTheme theme)
        {
            // Completed from the Closed event; TrySetResult does not throw if it is already
            // completed.
            var closed = new TaskCompletionSource<bool>();
            var window = new Window { Title = TR.frmLibraryManage.Manage_library };

            // Assigning each value to itself runs the setters, which copy the context's values
            // into the text blocks. The Remove button is made only further down, so on a first
            // show its state comes from CanRemoveAccount alone.
            LibrarySize = context.LibrarySize;
            AccountName = context.AccountName;
            DBPath = context.DatabasePath;
            StoragePath = context.StoragePath;

            // The theme is set on the panel, so it reaches every row and button inside it.
            var panel = new StackPanel { Spacing = 8, Padding = new Thickness(24), RequestedTheme = theme };
            AddRow(panel, TR.frmLibraryManage.Library_size, sizeText);
            AddRow(panel, TR.frmLibraryManage.Registered_account, accountText);
            // Only this button is kept in a field, so AccountName can disable it after the account
            // is removed.
            removeAccountButton = AddButton(panel, TR.Buttons.Remove, context.RemoveAccount);
            removeAccountButton.IsEnabled = context.CanRemoveAccount;
            AddRow(panel, TR.frmLibraryManage.Library_location, databaseText);
            AddButton(panel, TR.Buttons.Change___, context.ChangeDatabasePath);
            AddRow(panel, TR.frmLibraryManage.Local_photos_store, storageText);
            AddButton(panel, TR.frmLibraryManage.Change_folder, context.ChangeStoragePath);
            AddButton(panel, TR.frmLibraryManage.Scan_all_images_for_changes, context.RescanFiles);
            AddButton(panel, TR.frmLibraryManage.Remove_all_empty_Events_and_Albums, context.RemoveEmptyEvents);
            AddButton(panel, TR.frmLibraryManage.Forget_not_existing_thumbnails, context.ForgetNotExistingThumbnails);
            AddButton(panel, TR.frmLibraryManage.Copy_library___, context.CopyLibrary);
            AddButton(panel, TR.frmLibraryManage.Clear_library, context.ClearLibrary);
            // Closing raises Closed, which completes the returned task.
            AddButton(panel, TR.Buttons.Close, window.Close);

            window.Content = new ScrollViewer { Content = panel };
            window.Closed += (_, _) => closed.TrySetResult(true);
            // Activate shows the window and returns at once; callers await the task to wait for
            // the close.
            window.Activate();
            return closed.Task;
        }

        /// <summary>
        /// Adds a semibold label with its value text block beneath it.
        /// </summary>
        private static void AddRow(StackPanel panel, string label, TextBlock value)
        {
            panel.Children.Add(new TextBlock { Text = label, FontWeight = Microsoft.UI.Text.FontWeights.SemiBold });
            panel.Children.Add(value);
        }

        /// <summary>
        /// Wires the click to the action through ?.Invoke, so a null action is harmless.
        /// </summary>
        private static Button AddButton(StackPanel panel, string text, Action action)
        {
            var button = new Button { Content = text };
            button.Click += (_, _) => action?.Invoke();
            panel.Children.Add(button);
            return button;
        }
    }
}
