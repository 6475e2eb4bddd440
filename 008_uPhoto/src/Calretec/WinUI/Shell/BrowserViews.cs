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
