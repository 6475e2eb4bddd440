/*
 * Decides which kind of drag-and-drop a source may make onto a target and reports it as a Drag
 * value, with Drag.None meaning the drop is refused. CanDrop sorts each pair by shape and hands it
 * to one helper: tree node onto tree node, a thumbnail list onto a node, onto empty tree-view
 * space or onto another thumbnail, or files onto the main frame. Each helper runs an ordered chain
 * of checks where the first match wins, so moving a check changes which Drag value a mixed
 * selection gets. Tree nodes are turned into storage objects through the database executor before
 * they are tested. The static HolidayDragInProgress flag, which this class only reads, shuts off
 * the FirstPath-style targets for thumbnail lists.
 */
namespace uPhoto.Controls
{
    using Calretec.Models;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using uCoreServices.TreeView;
    using uStorage;
    using uStorage.Data;
    using static uStorage.DB;

    public partial class DragDropCenter
    {
        /// <summary>
        /// While true, CanDropThumbsOnNode refuses thumbnail drops on VirtualFolderNode and
        /// FirstPath targets. The trash, tagged, folder and album checks run before it and are
        /// unaffected. The flag is static, so it applies to every tree at once.
        /// </summary>
        public static bool HolidayDragInProgress;

        /// <summary>
        /// True when at least one item passes the AnyTypeFilter predicate for the given type, and
        /// false for an empty list. A new filter object is built on each call to carry the type
        /// into its Matches method.
        /// </summary>
        internal static bool HasItemOfType(List<uCoreServices.Interfaces.IThumbObject> list, Type type)
        {
            DragDropCenter.AnyTypeFilter filter = new DragDropCenter.AnyTypeFilter();
            filter.AnyType = type;
            return list.Any<uCoreServices.Interfaces.IThumbObject>(new Func<uCoreServices.Interfaces.IThumbObject, bool>(filter.Matches));
        }

        /// <summary>
        /// Counts the items that pass the CountTypeFilter predicate and compares that count with
        /// the list length, so an empty list gives true. CanDropThumbsOnThumb therefore treats an
        /// empty selection as all Events.
        /// </summary>
        internal static bool AllItemsOfType(List<uCoreServices.Interfaces.IThumbObject> list, Type type)
        {
            DragDropCenter.CountTypeFilter filter = new DragDropCenter.CountTypeFilter();
            filter.CountType = type;
            return list.Count<uCoreServices.Interfaces.IThumbObject>(new Func<uCoreServices.Interfaces.IThumbObject, bool>(filter.Matches)) == list.Count;
        }

        /// <summary>
        /// True only when every item passes DelegateCache.FirstFilter, and true for an empty list.
        /// The delegate is built on the first call and stored in CachedFirstFilter, so later calls
        /// reuse it.
        /// </summary>
        internal static bool AllItemsQualify(List<uCoreServices.Interfaces.IThumbObject> list)
        {
            Func<uCoreServices.Interfaces.IThumbObject, bool> filter = DragDropCenter.DelegateCache.CachedFirstFilter;
            if (filter == null)
            {
                filter = new Func<uCoreServices.Interfaces.IThumbObject, bool>(DragDropCenter.DelegateCache.Instance.FirstFilter);
                DragDropCenter.DelegateCache.CachedFirstFilter = filter;
            }
            return list.Count<uCoreServices.Interfaces.IThumbObject>(filter) == list.Count;
        }

        /// <summary>
        /// Only these four kinds may be dragged as tree nodes; CanDropNodeOnNode refuses anything
        /// else at once.
        /// </summary>
        internal static bool IsContainerOrPath(object item)
        {
            return (item is uStorage.Data.Folder || item is uStorage.Data.Album || item is uStorage.Data.SmartAlbum || item is uStorage.Data.FirstPath);
        }

        /// <summary>
        /// Branch order matters. A ThumbInfo target is tested only after the node cases, and a null
        /// target counts only when the control is an ITreeView. Node pairs are looked up through
        /// Executor.GetTreeNode and compared as the storage objects they stand for.
        /// </summary>
        public static Drag CanDrop(object source, object target, object control)
        {
            if ((source is ITreeNode) && (target is ITreeNode))
            {
                uStorage.TreeNodeDB treeNode = uStorage.DB.DBInstance.Executor.GetTreeNode(source as ITreeNode);
                uStorage.TreeNodeDB targetNode = uStorage.DB.DBInstance.Executor.GetTreeNode(target as ITreeNode);
                return CanDropNodeOnNode(treeNode.GetObject(), targetNode.GetObject(), control as System.Windows.Forms.Control);
            }
            if ((source is List<uCoreServices.Interfaces.IThumbObject>) && (target is ITreeNode))
            {
                uStorage.TreeNodeDB treeNode = uStorage.DB.DBInstance.Executor.GetTreeNode(target as ITreeNode);
                return CanDropThumbsOnNode(source, treeNode.GetObject(), treeNode);
            }
            if (((source is List<uCoreServices.Interfaces.IThumbObject>) && (target == null)) && (control is ITreeView))
            {
                return CanDropThumbsOnTreeView(source, control);
            }
            if ((source is List<uCoreServices.Interfaces.IThumbObject>) && (target is ThumbInfo))
            {
                return CanDropThumbsOnThumb(source, (target as ThumbInfo).DBObject);
            }
            // An Array or a list of strings dropped on the main frame is accepted as files without
            // looking at its contents.
            if ((source is System.Array || source is List<string>) && (control is IMainFrame))
            {
                return Drag.Files_Null;
            }
            return Drag.None;
        }

        /// <summary>
        /// Works on storage objects already resolved from tree nodes. Dropping a node on itself is
        /// always refused.
        /// </summary>
        private static Drag CanDropNodeOnNode(object source, object target, System.Windows.Forms.Control control)
        {
            if (!IsContainerOrPath(source))
            {
                return Drag.None;
            }
            if (source == target)
            {
                return Drag.None;
            }
            if (target is uStorage.Data.Folder)
            {
                if ((((source is uStorage.Data.Album) || (source is uStorage.Data.Folder)) || (source is uStorage.Data.SmartAlbum)))
                {
                    // Collects the target and each of its ancestors by calling GetObjectParent
                    // until it returns null, inside a read session. If the dragged container is in
                    // that chain, the drop would put it inside itself or its own descendant, so it
                    // is refused. Example: dragging folder A onto A/B/C finds A among C, B, A and
                    // returns None.
                    List<DbPhysical> list = new List<DbPhysical>();
                    DbPhysical f = target as DbPhysical;
                    using (DBSessionRead read = new DBSessionRead(uStorage.DB.DBInstance))
                    {
                        while (f != null)
                        {
                            list.Add(f);
                            f = uStorage.DB.DBInstance.Executor.GetObjectParent(f);
                        }
                    }
                    if (list.Contains(source as DbPhysical))
                    {
                        return Drag.None;
                    }
                    return Drag.AlbumFolder_Folder;
                }
            }
            // Containers go to the trash as AlbumFolder_Trash. A FirstPath dropped on a Folder or
            // on the trash passes every branch and ends in None.
            if ((target is Node_Trash) && (((source is uStorage.Data.Album) || (source is uStorage.Data.Folder)) || (source is uStorage.Data.SmartAlbum)))
            {
                return Drag.AlbumFolder_Trash;
            }
            if ((source is uStorage.Data.FirstPath) && (target is uStorage.Data.FirstPath))
            {
                uStorage.Data.FirstPath path = source as uStorage.Data.FirstPath;
                uStorage.Data.FirstPath path2 = target as uStorage.Data.FirstPath;
                // A path may not be dropped onto a longer path that begins with it, such as
                // C:\Photos onto C:\Photos\Trips, because that target lies under the source. Two
                // different objects with equal paths are accepted.
                if (path2.Path.StartsWith(path.Path) && (path2.Path.Length > path.Path.Length))
                {
                    return Drag.None;
                }
                return Drag.FirstPath_FirstPath;
            }
            return Drag.None;
        }

        /// <summary>
        /// node is the TreeNodeDB the target came from. It is tested separately at the end, so a
        /// VirtualFolderNode tree entry still counts even when its resolved object does not.
        /// </summary>
        private static Drag CanDropThumbsOnNode(object source, object target, object node)
        {
            List<uCoreServices.Interfaces.IThumbObject> list = source as List<uCoreServices.Interfaces.IThumbObject>;
            // Refuses dropping a selection onto one of its own items.
            if (list.Contains(target as uCoreServices.Interfaces.IThumbObject))
            {
                return Drag.None;
            }
            // Any selection without a Safe may go to the trash; an empty list passes.
            if ((target is Node_Trash) && !HasItemOfType(list, typeof(uStorage.Data.Safe)))
            {
                return Drag.Thumbs_Trash;
            }
            if ((target is Node_Tagged) && AllItemsQualify(list))
            {
                return Drag.Pics_Tagged;
            }
            // A Folder target accepts the selection as soon as one folder, album or smart album is
            // in it, even when pictures are mixed in.
            if ((target is uStorage.Data.Folder) && ((HasItemOfType(list, typeof(uStorage.Data.Folder)) || HasItemOfType(list, typeof(uStorage.Data.Album))) || HasItemOfType(list, typeof(uStorage.Data.SmartAlbum))))
            {
                return Drag.AlbumsFolders_Folder;
            }
            // Album targets prefer Pics_Album. A selection is tested as all Events only when it
            // fails FirstFilter.
            if ((target is uStorage.Data.Album) && AllItemsQualify(list))
            {
                return Drag.Pics_Album;
            }
            if ((target is uStorage.Data.Album) && AllItemsOfType(list, typeof(uStorage.Data.Event)))
            {
                return Drag.Events_Album;
            }
            // Every check below is a FirstPath-style drop, and all of them are blocked while a
            // holiday drag runs.
            if (HolidayDragInProgress)
            {
                return Drag.None;
            }
            if ((target is uStorage.VirtualFolderNode) && AllItemsQualify(list))
            {
                return Drag.Pics_FirstPath;
            }
            if ((target is uStorage.Data.FirstPath) && AllItemsQualify(list))
            {
                return Drag.Pics_FirstPath;
            }
            if ((node is uStorage.VirtualFolderNode) && AllItemsQualify(list))
            {
                return Drag.Pics_FirstPath;
            }
            return Drag.None;
        }

        /// <summary>
        /// Used when thumbnails are dropped on empty tree-view space. The drop is accepted when
        /// every item passes FirstFilter or every item passes SecondFilter; each test runs over the
        /// whole list, so a mix where some items pass only one filter is refused. SecondFilter is
        /// cached lazily in CachedSecondFilter on first use.
        /// </summary>
        private static Drag CanDropThumbsOnTreeView(object source, object control)
        {
            List<uCoreServices.Interfaces.IThumbObject> list = source as List<uCoreServices.Interfaces.IThumbObject>;
            if ((control is ITreeView) && (AllItemsQualify(list) || list.All<uCoreServices.Interfaces.IThumbObject>(DragDropCenter.DelegateCache.CachedSecondFilter ?? (DragDropCenter.DelegateCache.CachedSecondFilter = new Func<uCoreServices.Interfaces.IThumbObject, bool>(DragDropCenter.DelegateCache.Instance.SecondFilter)))))
            {
                return Drag.Pics_Null;
            }
            return Drag.None;
        }

        /// <summary>
        /// target is the DBObject of the thumbnail under the cursor. For an Album target the
        /// all-Events test runs before the all-Albums test, so an empty list returns Events_Album.
        /// </summary>
        private static Drag CanDropThumbsOnThumb(object source, object target)
        {
            List<uCoreServices.Interfaces.IThumbObject> list = source as List<uCoreServices.Interfaces.IThumbObject>;
            if (list.Contains(target as uCoreServices.Interfaces.IThumbObject))
            {
                return Drag.None;
            }
            if ((target is uStorage.Data.Folder) && ((HasItemOfType(list, typeof(uStorage.Data.Folder)) || HasItemOfType(list, typeof(uStorage.Data.Album))) || HasItemOfType(list, typeof(uStorage.Data.SmartAlbum))))
            {
                return Drag.AlbumsFolders_Folder;
            }
            if ((target is uStorage.Data.Event) && AllItemsOfType(list, typeof(uStorage.Data.Event)))
            {
                return Drag.Events_Event;
            }
            if ((target is uStorage.Data.Album) && AllItemsOfType(list, typeof(uStorage.Data.Event)))
            {
                return Drag.Events_Album;
            }
            if ((target is uStorage.Data.Album) && AllItemsOfType(list, typeof(uStorage.Data.Album)))
            {
                return Drag.Albums_Album;
            }
            return Drag.None;
        }

        [Serializable]
        private sealed partial class DelegateCache
        {
            /// <summary>
            /// Delegate over FirstFilter; it is null until AllItemsQualify creates it, and it is
            /// reused afterwards.
            /// </summary>
            public static Func<uCoreServices.Interfaces.IThumbObject, bool> CachedFirstFilter;
            /// <summary>
            /// Delegate over SecondFilter; CanDropThumbsOnTreeView fills it on first use.
            /// </summary>
            public static Func<uCoreServices.Interfaces.IThumbObject, bool> CachedSecondFilter;
            /// <summary>
            /// Single shared instance whose FirstFilter and SecondFilter methods back the cached
            /// delegates.
            /// </summary>
            public static readonly DragDropCenter.DelegateCache Instance = new DragDropCenter.DelegateCache();
        }

        private sealed partial class CountTypeFilter
        {
            /// <summary>
            /// Type handed to this filter's Matches predicate by AllItemsOfType.
            /// </summary>
            public Type CountType;
        }

        private sealed partial class AnyTypeFilter
        {
            /// <summary>
            /// Type handed to this filter's Matches predicate by HasItemOfType.
            /// </summary>
            public Type AnyType;
        }
    }
}
