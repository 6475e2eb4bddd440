using System;
using Microsoft.UI.Xaml.Controls;

namespace Calretec.WinUI.Dialogs
{
    /// <summary>
    /// The import screen shown in the content frame when the import node is opened
    /// (ImportActions.Action_ImportToLibrary): its plainest form, a page the import browser fills
    /// with the source the user picks.
    /// </summary>
    public sealed class ImportBrowserView : UserControl
    {
        public ImportBrowserView()
        {
            Content = new Grid();
        }

        /// <summary>The folder or drive being browsed for photos to import.</summary>
        public string SourcePath { get; set; }
    }
}

namespace Calretec.WinUI.MemoryCardBrowser
{
    /// <summary>
    /// The memory card / device screen: the drive node it shows (McBrowser) and the drive it was
    /// last opened on.
    /// </summary>
    public sealed class McBrowserView : UserControl
    {
        public McBrowserView()
        {
            Content = new Grid();
        }

        public Calretec.UI.DriveNode McBrowser { get; set; }

        public object Drive { get; private set; }

        /// <summary>Shows the given drive.</summary>
        public void Update(object drive) => Drive = drive;
    }
}

namespace Calretec.WinUI.Dialogs
{
    /// <summary>
    /// Shown when photos could not be read from an iPhone: what went wrong and how to set the phone
    /// so its photos can be imported.
    /// </summary>
    public sealed class IPhoneFixDialog
    {
        public async System.Threading.Tasks.Task ShowAsync(Microsoft.UI.Xaml.XamlRoot xamlRoot, Microsoft.UI.Xaml.ElementTheme theme)
        {
            var dialog = new ContentDialog
            {
                XamlRoot = xamlRoot,
                RequestedTheme = theme,
                Title = uPhoto.TR.Import.Oh_Snap_iPhone,
                Content = new TextBlock { Text = uPhoto.TR.Import.Oh_Snap_instructions, TextWrapping = Microsoft.UI.Xaml.TextWrapping.Wrap },
                CloseButtonText = uPhoto.TR.Buttons.Close
            };
            await dialog.ShowAsync();
        }
    }
}
