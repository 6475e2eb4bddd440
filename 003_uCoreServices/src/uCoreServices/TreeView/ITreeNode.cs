using System.Collections.Generic;

namespace uCoreServices.TreeView
{
    /// <summary>
    /// Root, Section and Element give a node's level in the tree.
    /// </summary>
    public enum uTreeNodeKind
    {
        Root,
        Section,
        Element,
        Branch,
        Collection,
        VirtualFolder,
        NODE_DRIVE,
    } // tato volba ururčuje způsob načtení a aktelizaci podstromu kolekce istFlatKind | None = 0, Selected = 1, SelectedAndIsNeeded = 2    

    /// <summary>
    /// A node of the navigation tree (folders, albums, events, devices).
    /// </summary>
    public interface ITreeNode
    {
    }

    /// <summary>
    /// A node whose photo and video counts the library can give (DB GetTreeNodeNumber).
    /// </summary>
    public interface ITreeNodeItemsCount
    {
    }

    /// <summary>
    /// Interface for tree nodes
    /// </summary>
    public interface ITreeNodeDescriptor
    {
        string GetName();
        uTreeNodeKind GetNodeKind();
        CollectionType GetCollectionType();
        List<ITreeNode> GetNodes();
        Node_Base GetObject();
    }

    public interface ITreeNodeCustomizable
    {
        bool Customizable { get; set; }
    }

    public interface ITreeNodeWithBitmap
    {
        System.Drawing.Bitmap GetThumbnail();
    }
}
