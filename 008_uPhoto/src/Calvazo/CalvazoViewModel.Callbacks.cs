using uCoreServices;
using uCoreServices.TreeView;
using uStorage;
using uStorage.Command;
using uStorage.Data;

namespace Calvazo
{
    // The members CalvazoViewModel passes as delegates.
    public partial class CalvazoViewModel
    {
        /// <summary>The key an open folder is saved under (TreePanel.ExpandedFolders): its path.</summary>
        private static string SelectFolderKey(VirtualFolderNode node) => node.FirstPath?.Path;

        /// <summary>At exit, when safes are not to stay unlocked, each safe is locked again.</summary>
        private static void ApplySafe(Safe safe)
        {
            if (safe.Status == Safe.SafeStatus.Open)
                DB.DBInstance.ExecCommand(new Safe_CloseSafeByName(safe.Name));
        }

        /// <summary>A node of the library tree was opened: its screen is shown, the menus set for it.</summary>
        private void OnNodeActivated(object sender, ITreeNode node)
        {
            ThumbnailRotation.Action_FolderSelected(AlbumSourceRegistry.OpenNode(node), sender);
        }
    }
}
