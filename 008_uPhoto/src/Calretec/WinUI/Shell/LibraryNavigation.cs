/*
 * Keeps the library navigation tree's state in a view model: the root, the expanded nodes, the
 * selection, the nodes drawn with a graphic number and the font size. Almost every state change
 * raises Changed, and the view then rebuilds the whole TreeView from the root. Each node's
 * children come from the node itself when it is a descriptor, or else from the database executor.
 * While rebuilding, a syncing flag makes the view ignore the expand, collapse and invoke events
 * that its own changes raise. User clicks go to the view model's Click and then out through
 * NodeActivated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.BusinessLogic;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using uCoreServices.TreeView;

namespace Calretec.WinUI.LibraryNavigation
{
    /// <summary>
    /// The navigation tree's state (ILibraryNavigation): its root (DataSource), which nodes are
    /// expanded and the selection. The view shows it; the handlers and the controller drive it.
    /// </summary>
    public class LibraryNavigationViewModel : ILibraryNavigation
    {
        /// <summary>
        /// Nodes opened by the user or by code; RefreshDataSource drops those no longer in the
        /// tree.
        /// </summary>
        private readonly HashSet<ITreeNode> expanded = new HashSet<ITreeNode>();
        private ITreeNode dataSource;

        public ITreeNode DataSource
        {
            get => dataSource;
            set
            {
                dataSource = value;
                // A new root prunes the expanded nodes and the selection against the new tree,
                // then redraws.
                RefreshDataSource();
            }
        }

        public ITreeNode SelectedNode { get; private set; }

        public bool Show_Numbers { get; set; } = true;

        public List<ITreeNode> Nodes_GraphicNumber { get; } = new List<ITreeNode>();

        public int FontMagnification { get; private set; }

        /// <summary>Raised whenever the tree must be redrawn.</summary>
        public event Action Changed;

        public event EventHandler OnAddButtonClick;
        public event EventHandler OnFoldersLayoutChange;
        public event EventHandler<int> OnAddItemButtonClick;
        public event NodeMouseClick OnNodeMouseClick;
        public event NodeContextMenu OnContextMenuRequested;
        public event RenameNodeRequested OnRenameNodeRequested;
        public event RenameNodeIsAvailable OnRenameNodeIsAvailable;
        public event DeleteNodeRequested OnDeleteNodeRequested;

        public void ExpandNode(ITreeNode node)
        {
            // HashSet.Add returns false for a node already expanded, so a repeated expand causes
            // no redraw.
            if (node != null && expanded.Add(node))
                Changed?.Invoke();
        }

        public void CollapseNode(ITreeNode node)
        {
            if (node != null && expanded.Remove(node))
                Changed?.Invoke();
        }

        public bool IsNodeExpanded(ITreeNode node) => node != null && expanded.Contains(node);

        /// <summary>A node is visible when every node above it is expanded.</summary>
        public bool IsNodeVisible(ITreeNode node)
        {
            // PathTo searches down from the root, so the cost grows with the size of the tree.
            List<ITreeNode> path = PathTo(dataSource, node);
            if (path == null)
                return false;
            // The root at index 0 and the node itself (the last entry) are skipped, because the
            // root's children are drawn as top-level nodes. Example: for the path root, A, B,
            // node, the node is visible only when both A and B are expanded.
            for (int i = 0; i < path.Count - 1; i++)
            {
                if (i > 0 && !expanded.Contains(path[i]))
                    return false;
            }
            return true;
        }

        public List<ITreeNode> GetExpandedNodes() => expanded.ToList();

        /// <summary>The keys of the expanded nodes that have one (named tree sections).</summary>
        public List<string> GetExpandedFolderKeys() =>
            expanded.OfType<ITreeNodeDescriptor>().Select(n => n.GetName()).Where(n => !string.IsNullOrEmpty(n)).Distinct().ToList();

        /// <summary>Forgets expanded nodes that are no longer in the tree.</summary>
        public void RefreshDataSource()
        {
            // Flatten lists every node under the root, so expanded and the selection keep only
            // nodes of the current tree. A null root empties both.
            HashSet<ITreeNode> present = new HashSet<ITreeNode>(Flatten(dataSource));
            expanded.RemoveWhere(n => !present.Contains(n));
            if (SelectedNode != null && !present.Contains(SelectedNode))
                SelectedNode = null;
            Changed?.Invoke();
        }

        public void Refresh() => Changed?.Invoke();

        public void Selection_Clear()
        {
            SelectedNode = null;
            Changed?.Invoke();
        }

        public void Selection_SetByNode(ITreeNode node)
        {
            // The node is selected even when it is not in the tree; in that case path is null and
            // nothing is opened.
            SelectedNode = node;
            // The parents of the selected node are opened, so it can be seen.
            List<ITreeNode> path = PathTo(dataSource, node);
            // Every node on the path except the last, the root included, is marked expanded.
            if (path != null)
                foreach (ITreeNode parent in path.Take(path.Count - 1))
                    expanded.Add(parent);
            Changed?.Invoke();
        }

        /// <summary>Selects the first node whose object (Tag) is tag.</summary>
        public void Selection_SetByTag(object tag)
        {
            // Matches either a descriptor's object or the node itself, in Flatten's order.
            // Children are visited last-first, so "first" follows that order.
            ITreeNode node = Flatten(dataSource).FirstOrDefault(n => Equals(TagOf(n), tag) || Equals(n, tag));
            if (node != null)
                Selection_SetByNode(node);
        }

        public void Set_NewElement(ITreeNode node)
        {
            if (node != null)
            {
                // A new node is selected, with its parents opened, before its rename is asked for.
                Selection_SetByNode(node);
                RenameNode(node);
            }
            else
                Changed?.Invoke();
        }

        public void RenameNode(ITreeNode node)
        {
            // With no handler attached, rename is allowed. A handler returning false stops it
            // without a redraw.
            if (node != null && OnRenameNodeIsAvailable != null && !OnRenameNodeIsAvailable(node))
                return;
            Changed?.Invoke();
        }

        public void CompleteRename() => Changed?.Invoke();

        public void SetRotation(object node, bool rotate)
        {
            if (node is ITreeNode treeNode)
            {
                // This is a List, not a set: adding a node already listed adds it again, and
                // Remove takes out one copy.
                if (rotate)
                    Nodes_GraphicNumber.Add(treeNode);
                else
                    Nodes_GraphicNumber.Remove(treeNode);
                Changed?.Invoke();
            }
        }

        public void SetFontMagnification(int k)
        {
            FontMagnification = k;
            Changed?.Invoke();
        }

        /// <summary>A click on a node (the view calls it): selects it and tells the listeners.</summary>
        public void Click(ITreeNode node)
        {
            // Unlike Selection_SetByNode, no parents are opened and Changed is not raised, so a
            // click does not rebuild the tree.
            SelectedNode = node;
            OnNodeMouseClick?.Invoke(node);
        }

        /// <summary>
        /// For a descriptor this is its object, and otherwise the node itself, so a plain node
        /// matches itself in Selection_SetByTag.
        /// </summary>
        internal static object TagOf(ITreeNode node) => node is ITreeNodeDescriptor d ? d.GetObject() : node;

        /// <summary>A library object (folder, album) is read through the executor, as uTreeView2 reads it.</summary>
        internal static IEnumerable<ITreeNode> ChildrenOf(ITreeNode node) =>
            (node is ITreeNodeDescriptor d ? d.GetNodes() : node == null ? null : uStorage.DB.DBInstance.Executor.GetTreeNode(node)?.GetNodes()) ?? new List<ITreeNode>();

        /// <summary>
        /// Walks depth-first and lazily with an explicit stack: each node is yielded before its
        /// children are read, and the last child comes out first. Example: a root with children A
        /// and B gives root, B, A.
        /// </summary>
        internal static IEnumerable<ITreeNode> Flatten(ITreeNode root)
        {
            if (root == null)
                yield break;
            var stack = new Stack<ITreeNode>();
            stack.Push(root);
            while (stack.Count > 0)
            {
                ITreeNode node = stack.Pop();
                yield return node;
                foreach (ITreeNode child in ChildrenOf(node))
                    stack.Push(child);
            }
        }

        /// <summary>The nodes from root down to node (both included), or null when node is not under root.</summary>
        internal static List<ITreeNode> PathTo(ITreeNode root, ITreeNode node)
        {
            if (root == null || node == null)
                return null;
            if (Equals(root, node))
                return new List<ITreeNode> { root };
            // The path is built on the way back up. The match returns a one-item list, and each
            // caller inserts itself at the front, giving for example root, A, node.
            foreach (ITreeNode child in ChildrenOf(root))
            {
                List<ITreeNode> path = PathTo(child, node);
                if (path != null)
                {
                    path.Insert(0, root);
                    return path;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// The left panel: the navigation tree of the library (folders, albums, events, people,
    /// places, collections), shown from the view model.
    /// </summary>
    public sealed class LibraryNavigationView : UserControl
    {
        private readonly Grid root = new Grid();
        private readonly TreeView tree = new TreeView { SelectionMode = TreeViewSelectionMode.Single };
        /// <summary>
        /// True while Rebuild refills the tree, so the events raised by setting IsExpanded and
        /// SelectedNode do not feed back into the view model.
        /// </summary>
        private bool syncing;

        public LibraryNavigationView()
        {
            root.Children.Add(tree);
            Content = root;
            // Every Changed rebuilds the whole tree from scratch.
            ViewModel.Changed += Rebuild;
            tree.ItemInvoked += (_, e) =>
            {
                // Ignored while syncing, and for items that Build did not make.
                if (syncing || e.InvokedItem is not TreeViewNode node || node.Content is not NodeItem item)
                    return;
                // The view model records the selection first; listeners of NodeActivated run after
                // it.
                ViewModel.Click(item.Node);
                NodeActivated?.Invoke(this, item.Node);
            };
            tree.Expanding += (_, e) => { if (!syncing && e.Node.Content is NodeItem item) ViewModel.ExpandNode(item.Node); };
            tree.Collapsed += (_, e) => { if (!syncing && e.Node.Content is NodeItem item) ViewModel.CollapseNode(item.Node); };
        }

        public LibraryNavigationViewModel ViewModel { get; } = new LibraryNavigationViewModel();

        /// <summary>Raised when the user opens a node.</summary>
        public event EventHandler<ITreeNode> NodeActivated;

        public void SetPanelBackground(Brush brush) => root.Background = brush;

        private sealed class NodeItem
        {
            public ITreeNode Node;
            public string Text;
            public override string ToString() => Text;
        }

        private void Rebuild()
        {
            // Changed may be raised off the UI thread, and then the rebuild is queued on the
            // view's dispatcher. With no dispatcher, it runs in place.
            if (DispatcherQueue != null && !DispatcherQueue.HasThreadAccess)
            {
                DispatcherQueue.TryEnqueue(Rebuild);
                return;
            }
            syncing = true;
            try
            {
                // The tree's top-level nodes are the DataSource's children; the DataSource node
                // itself is never shown.
                tree.RootNodes.Clear();
                foreach (ITreeNode child in LibraryNavigationViewModel.ChildrenOf(ViewModel.DataSource))
                    tree.RootNodes.Add(Build(child));
            }
            finally
            {
                syncing = false;
            }
        }

        private TreeViewNode Build(ITreeNode node)
        {
            // The name comes from the descriptor, or else from the executor's tree node, and falls
            // back to the node's ToString.
            string text = node is ITreeNodeDescriptor d ? d.GetName() : uStorage.DB.DBInstance.Executor.GetTreeNode(node)?.GetName() ?? node.ToString();
            var item = new TreeViewNode { Content = new NodeItem { Node = node, Text = text } };
            // Children are built eagerly whatever the expanded state, so every rebuild walks the
            // whole tree; expansion only sets IsExpanded.
            foreach (ITreeNode child in LibraryNavigationViewModel.ChildrenOf(node))
                item.Children.Add(Build(child));
            item.IsExpanded = ViewModel.IsNodeExpanded(node);
            // The selection is restored by matching the view model's SelectedNode with Equals.
            if (Equals(node, ViewModel.SelectedNode))
                tree.SelectedNode = item;
            return item;
        }
    }
}
