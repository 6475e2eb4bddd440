/*
 * Contract between business logic and a library tree view. Callers set DataSource to a root
 * ITreeNode, then drive expansion, selection, renaming and display options through the interface's
 * methods. User actions come back through its events, most of which pass the affected node.
 */
using System;
using System.Collections.Generic;
using uCoreServices.TreeView;

namespace Calretec.BusinessLogic
{
    public delegate void DeleteNodeRequested(ITreeNode node);

    public delegate void NodeContextMenu(ITreeNode node);

    public delegate void NodeMouseClick(ITreeNode node);

    /// <summary>
    /// Because this delegate returns a value, an event of this type with several subscribers gives
    /// the raiser only the last handler's result; the same holds for RenameNodeRequested.
    /// </summary>
    public delegate bool RenameNodeIsAvailable(ITreeNode node);

    public delegate bool RenameNodeRequested(ITreeNode node, string newName);

    public interface IContextMenu
    {
        object MenuFlyout { get; }

        void Show(object targetElement, object point);
    }

    public interface ILibraryNavigation
    {
        ITreeNode DataSource { get; set; }
        ITreeNode SelectedNode { get; }
        bool Show_Numbers { get; set; }
        List<ITreeNode> Nodes_GraphicNumber { get; }

        void ExpandNode(ITreeNode node);
        void CollapseNode(ITreeNode node);
        bool IsNodeVisible(ITreeNode node);
        bool IsNodeExpanded(ITreeNode node);
        List<ITreeNode> GetExpandedNodes();
        void RefreshDataSource();
        void Refresh();
        void Selection_Clear();
        void Selection_SetByNode(ITreeNode node);
        void Selection_SetByTag(object tag);
        void Set_NewElement(ITreeNode node);
        void RenameNode(ITreeNode node);
        void CompleteRename();
        /// <summary>
        /// Takes the node as object rather than ITreeNode, so the compiler does not check what is
        /// passed.
        /// </summary>
        void SetRotation(object node, bool rotate);
        void SetFontMagnification(int k);

        event EventHandler OnAddButtonClick;
        event EventHandler OnFoldersLayoutChange;
        event EventHandler<int> OnAddItemButtonClick;
        event NodeMouseClick OnNodeMouseClick;
        event NodeContextMenu OnContextMenuRequested;
        event RenameNodeRequested OnRenameNodeRequested;
        event RenameNodeIsAvailable OnRenameNodeIsAvailable;
        event DeleteNodeRequested OnDeleteNodeRequested;
    }
}
