/*
 * Manages the trash and the album and folder tree of a photo library held in `_library`. It
 * permanently deletes albums and folders, and restores trashed files, events, folders and albums,
 * either to their old parents or to new parents when the old ones are gone. It also deletes files
 * that no link, trash entry or safe still refers to. It turns library objects into tree nodes with
 * sorted children and badge counts, and builds the virtual folder tree from first paths. The
 * restore and cleanup paths change `_library.listAllObjects` and `_library.links`, remove trash
 * entries only after their content is back, and end with ResetCache.
 */
using uCoreServices;
using uCoreServices.Interfaces;
using static uCoreServices.Settings;
using uCoreServices.TreeView;
using uPhoto;
using uStorage.Data;
using uStorage.Data.Albums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace uStorage
{
    public partial class InstanceExecutor
    {
        #region PathMaker
        /// <summary>
        /// A file is kept only if it is in at least one picture-file link, in the trash, or
        /// protected in the safe; every other entry of _library.Files goes to sDeleteFiles.
        /// Example: with files 1, 2, 3 and 4, where 1 is linked, 2 is trashed and 3 is in the safe,
        /// only 4 is deleted.
        /// </summary>
        private void CleanUpOrphansFiles()
        {
            // Each link key names a file id; resolving it through Obj and applying Distinct yields
            // each linked file once, even when it belongs to several parents.
            var filesInLinks = _library.PictureFiles.linksPictureFiles.Select(x => (PictureFile)Obj(x.Key.FileId)).ToList().Distinct();
            // Only trash entries whose deleted object resolves to a PictureFile count here;
            // trashed albums, events and folders are skipped.
            var filesInTrash =
                _library.elements.Where(x => x is TrashObject && Obj(((TrashObject)x).DeletedObjectID) is PictureFile)
                    .Select(x => Obj(((TrashObject)x).DeletedObjectID))
                    .Cast<PictureFile>()
                    .ToList();

            var filesInSafe = Safe_GetAllProtected().Where(x => x is PictureFile).Select(x => (PictureFile)x).ToList();

            // Except uses set semantics, so duplicates in _library.Files also collapse; ToList
            // after each step keeps the three subtractions from being re-run lazily.
            IEnumerable<PictureFile> orphans = _library.Files.Except(filesInLinks).ToList();
            orphans = orphans.Except(filesInTrash).ToList();
            orphans = orphans.Except(filesInSafe).ToList();

            sDeleteFiles(orphans, false, false);

            // The cache is reset after deletion so cached counts and views drop the removed files.
            ResetCache();
        }

        /// <summary>
        /// Delets an album and all the links with it (removes it from the tree), This is usually called for Albums that are stored in the trash
        /// </summary>
        /// <param name="alb"></param>
        internal void DelForever_Album(AlbumBase alb)
        {
            // Only file-holding albums have entries in linksPictureFiles; every entry whose parent
            // resolves to this album is removed, and ToList snapshots the matches before TryRemove
            // changes the collection.
            if (alb is PictureFileParent)
            {
                _library.PictureFiles.linksPictureFiles.Where(x => (PictureFileParent)Obj(x.Key.ParentId) == (PictureFileParent)alb).ToList().ForEach(x => _library.PictureFiles.linksPictureFiles.TryRemove(x));
            }

            // The album is dropped from the library, and its link to its containing folder (A is
            // the album, B the folder) is removed, which takes it off the tree.
            _library.listAllObjects.Remove(alb.objID);
            _library.links.RemoveAll(x => x is Link_Album_To_Folder && ((Link)x).A == alb.objID);
        }

        /// <summary>
        /// Removes a Folder and all the subfolders and albums within it plus all the references to them (removes it from the tree), This is usually called for Folders that are stored in the trash
        /// </summary>
        /// <param name="folder"></param>
        internal void DelForever_Folder(Folder folder)
        {
            // Children are deleted before the folder itself: first the albums linked into it, then
            // its subfolders, recursively and depth first. ToList materializes each child set
            // because the recursive calls RemoveAll on _library.links, which would break a live
            // enumeration.
            foreach (AlbumBase item in _library.links.OfType<Link_Album_To_Folder>().Where(x => x.B == folder.objID).Select(x => (AlbumBase)x.GetA(this)).ToList())
            {
                DelForever_Album(item);
            }
            foreach (Folder item in _library.links.OfType<Link_FolderA_Inside_FolderB>().Where(x => x.B == folder.objID).Select(x => (Folder)x.GetA(this)).ToList())
            {
                DelForever_Folder(item);
            }

            // Last, the folder is removed and its own link to its parent (A is this folder) is
            // dropped; links where it is B were already removed by the child calls.
            _library.listAllObjects.Remove(folder.objID);
            _library.links.RemoveAll(x => x is Link_FolderA_Inside_FolderB && ((Link)x).A == folder.objID);
        }

        /// <summary>
        /// Trash can sometimes contains objects of different types (Files, Albums, Folders, etc). This method determines how to restore each one.
        /// </summary>
        /// <param name="to"></param>
        internal void Restore_SingleObject(TrashObject to)
        {
            // The branch is chosen by the runtime type of the deleted object, and the first match
            // wins. Event is tested before PictureFileParent because an Event is also a
            // PictureFileParent (it is assigned to one in Restore_PictureFiles), so swapping the
            // order would send events down the album path.
            DbBase innerObj = (Obj(to.DeletedObjectID));

            if (innerObj is PictureFile)
            {
                try
                {
                    // A single file goes through the bulk restore as a one-item list; a failure is
                    // logged with its stack trace and rethrown, so the trash entry removal below
                    // is skipped.
                    Restore_PictureFiles(new List<TrashObject>() { to });
                }
                catch (Exception e)
                {
                    uCoreServices.Logger.Logger.Append("Restore - Restore_PictureFiles: \n" + e.ToString());
                    throw;
                }
            }
            else if (innerObj is Event)
            {
                // An event goes back into the event set recorded as its trash parent and is added
                // back to the index.
                Logic.EventSet_AddEvent(innerObj as Event, Obj(to.Parent) as EventSet);
                RestoreInIndex_PictureFileParent((Event)innerObj);
            }
            else if (innerObj is Folder)
            {
                // A folder goes back into its former parent folder, or into the root folder when
                // that parent is itself in the trash.
                Logic.Folders_AddFolderIntoFolder(((Folder)innerObj), GetFolderToRestore(((Folder)Obj(to.Parent))));
                RestoreInIndex_Folder((Folder)innerObj);
            }
            else if (innerObj is PictureFileParent)
            {
                // Web albums are only re-indexed; other file-holding albums are first moved back
                // to their former folder, or to the root as for folders.
                if (!(innerObj is WebAlbum))
                {
                    Logic.Folders_MoveAlbumToFolder((AlbumBase)innerObj, GetFolderToRestore(Obj(to.Parent) as Folder));
                }

                RestoreInIndex_PictureFileParent((PictureFileParent)innerObj);
            }
            else if (innerObj is SmartAlbum)
            {
                // Smart albums are only linked back to a folder, with no index step.
                Logic.Folders_MoveAlbumToFolder((AlbumBase)innerObj, GetFolderToRestore(Obj(to.Parent) as Folder));
            }

            // The trash entry itself is deleted last, after its object is back in place.
            _library.listAllObjects.Remove(to.objID);
            ResetCache();
        }

        /// <summary>
        /// Groups trash entries by their recorded parent so each parent gets one RegisterParent
        /// call with all its files. Example: entries for f1 and f2 under event E1 and for f3 under
        /// album A2 give two calls, one with [f1, f2] and one with [f3].
        /// </summary>
        private void Restore_BulkPictureFiles(List<TrashObject> files)
        {
            Dictionary<PictureFileParent, List<PictureFile>> filesByEvents = new Dictionary<PictureFileParent, List<PictureFile>>();

            foreach (TrashObject tashObj in files)
            {
                if (!filesByEvents.ContainsKey((PictureFileParent)Obj(tashObj.Parent)))
                {
                    filesByEvents.Add((PictureFileParent)Obj(tashObj.Parent), new List<PictureFile>());
                }

                filesByEvents[(PictureFileParent)Obj(tashObj.Parent)].Add((PictureFile)Obj(tashObj.DeletedObjectID));
            }
            foreach (PictureFileParent item in filesByEvents.Keys)
            {
                Logic.RegisterParent(filesByEvents[item], item);
            }
        }

        /// <summary>
        /// Restore picturefiles that are stored in the trash, to an event or album with the same name, if doesn't eist creates a new one
        /// </summary>
        /// <param name="files"></param>
        internal void Restore_PictureFiles(List<TrashObject> files)
        {
            // Files whose recorded parent is still in listAllObjects go straight back to it; the
            // rest are regrouped under new parents built from the old ones' name and description.
            List<TrashObject> filesToRestoreByEvent = new List<TrashObject>();
            List<TrashObject> filesToRestoreByParentAlbum = new List<TrashObject>();

            foreach (TrashObject item in files)
            {
                if (_library.listAllObjects.ContainsKey(item.Parent))
                {
                    filesToRestoreByEvent.Add(item);
                }
                else
                {
                    filesToRestoreByParentAlbum.Add(item);
                }
            }
            Restore_BulkPictureFiles(filesToRestoreByEvent);

            Dictionary<PictureFileParent, List<PictureFile>> filesByEvents = new Dictionary<PictureFileParent, List<PictureFile>>();

            foreach (TrashObject item in filesToRestoreByParentAlbum)
            {
                // A parent id of 0 means no parent was recorded. A placeholder event with the
                // untitled name and an empty description is constructed and its id is written into
                // the trash entry, so below it acts like any other old Event parent and its name
                // is copied into the new event that receives the file.
                if (item.Parent == 0)
                {
                    item.Parent = Fabric.ConstructEvent().ObjID;
                    ((Event)Obj(item.Parent)).name = TR.General.untitled_event;
                    ((Event)Obj(item.Parent)).description = string.Empty;
                    uCoreServices.Logger.Logger.Append("Restoring a file with no parent!");
                }
                // The old parent objects serve as grouping keys and as the source of name and
                // description for the new parents.
                if (!filesByEvents.ContainsKey((PictureFileParent)Obj(item.Parent)))
                {
                    filesByEvents.Add((PictureFileParent)Obj(item.Parent), new List<PictureFile>());
                }

                filesByEvents[(PictureFileParent)Obj(item.Parent)].Add((PictureFile)Obj(item.DeletedObjectID));
            }
            foreach (PictureFileParent item in filesByEvents.Keys)
            {
                PictureFileParent pfp = null;

                // An old Event becomes a fresh event with the same name and description, added to
                // EventsSet; an old Album becomes a new album of the same name in RootFolder,
                // whatever folder it was in. Example: files from a deleted album "Trip" come back
                // in a new "Trip" album at the root.
                if (item is Event)
                {
                    Event NewEvent = Fabric.ConstructEvent();

                    NewEvent.Name = item.Name;
                    DbPhysical_SetDescription(NewEvent, item.Description);
                    Logic.EventSet_AddEvent(NewEvent, EventsSet);

                    pfp = NewEvent;
                }
                else if (item is Album)
                {
                    Album NewAlbum = Logic.Album_CreateNewInFolder(item.Name, RootFolder);
                    DbPhysical_SetDescription(NewAlbum, item.Description);

                    pfp = NewAlbum;
                }

                // Files are registered one at a time here, unlike the per-list call in
                // Restore_BulkPictureFiles.
                foreach (PictureFile picF in filesByEvents[item])
                {
                    Logic.RegisterParent(picF, pfp);
                }

                // A new event's cover and dates are computed only after all its files are
                // registered, since they depend on its contents.
                if (pfp is Event)
                {
                    Thumbnails_EventCoverAndDates((Event)pfp);
                }
            }

            // Events that received files directly get the same refresh; Distinct keeps an event
            // with several restored files from being processed more than once.
            filesToRestoreByEvent.Select(x => Obj(x.Parent)).OfType<Event>().Distinct().ForEach(x => Thumbnails_EventCoverAndDates(x));

            // All trash entries passed in are removed, whichever path restored them, and then the
            // cache is reset.
            files.ForEach(x => _library.listAllObjects.Remove(x.objID));
            ResetCache();
        }
        #endregion PathMaker
        #region Reading objects

        /// <summary>
        /// A parent folder that is itself in the trash cannot receive restored content, so
        /// RootFolder is returned instead; otherwise the folder is returned as given.
        /// </summary>
        private Folder GetFolderToRestore(Folder courrentFolder)
        {
            if (GetDelObjects().Contains(courrentFolder))
            {
                return RootFolder;
            }
            return courrentFolder;
        }

        /// <summary>
        /// Trash entries come back already pruned of stale entries, with Executor pointing at this
        /// instance.
        /// </summary>
        public IEnumerable<IThumbObject> GetDeletedItem()
        {
            var setDelObjs = Trash_GetAllTrashObjects();

            setDelObjs.ForEach(x => x.Executor = this);

            return setDelObjs.Cast<IThumbObject>();
        }

        public IEnumerable<IThumbObject> GetDelObjects()
        {
            // Each trash entry is resolved to the object it holds; entries whose object no longer
            // resolves (ObjectNullable gives null) are dropped, and a new list is returned.
            return Trash_GetAllTrashObjects().Select(delObj => (DbBase)ObjectNullable(delObj.DeletedObjectID)).Where(x => x != null).Cast<IThumbObject>().ToList();
        }

        /// <summary>
        /// Lists every TrashObject and prunes stale ones as it goes: an entry whose deleted object
        /// is in neither listAllObjects nor the picture file dictionary is removed from the library
        /// and from the result. The loop walks a copy because removing from the list being iterated
        /// would throw.
        /// </summary>
        public IEnumerable<TrashObject> Trash_GetAllTrashObjects()
        {
            var trashedObjs = _library.elements.OfType<TrashObject>().ToList();
            trashedObjs.ForEach(x => x.Executor = this);

            foreach (var item in trashedObjs.ToList())
            {
                if (!Library.listAllObjects.ContainsKey(item.DeletedObjectID) && !Library.PictureFiles.files.ContainsKey(item.DeletedObjectID))
                {
                    _library.listAllObjects.Remove(item.objID);
                    trashedObjs.Remove(item);
                    continue;
                }
            }

            return trashedObjs;
        }

        /// <summary>
        /// Counts every TrashObject, including stale entries that Trash_GetAllTrashObjects would
        /// prune, so it can exceed that method's count until a prune has run.
        /// </summary>
        public int Trash_Count()
        {
            return _library.elements.OfType<TrashObject>().Count();
        }

        /// <summary>
        /// 1rst step on translating a dbobject to a treenode so it can be dragged on the tree
        /// (converts DBObject -> IThumbObject to a TreeNodeDB)  meaning it knows how to convert the obj into a treenode
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public TreeNodeDB GetTreeNode(ITreeNode obj)
        {
            // An object that describes itself takes precedence over all type checks. For the rest,
            // the first matching type decides the collection type, and album kinds get an empty
            // child list. Anything unmatched yields null, and an existing TreeNodeDB is returned
            // unchanged.
            if (obj is ITreeNodeDescriptor)
            {
                ITreeNodeDescriptor descriptor = obj as ITreeNodeDescriptor;

                return new TreeNodeDB()
                {
                    CollectionType = descriptor.GetCollectionType(),
                    Name = descriptor.GetName(),
                    NodeKind = descriptor.GetNodeKind(),
                    Nodes = descriptor.GetNodes(),
                    Object = descriptor.GetObject()
                };
            }
            if (obj is LiveAlbum)
            {
                return new TreeNodeDB()
                {
                    CollectionType = CollectionType.LiveAlbum,
                    Name = ((DbPhysical)obj).Name,
                    NodeKind = uTreeNodeKind.Branch,
                    Nodes = new List<ITreeNode>(),
                    Object = obj
                };
            }
            if (obj is SmartAlbum)
            {
                SmartAlbum sa = obj as SmartAlbum;
                // Built-in smart albums are marked with a separate collection type from user smart
                // albums.
                return new TreeNodeDB()
                {
                    CollectionType = sa.BuiltIn ? CollectionType.Album_SmartBuiltIn : CollectionType.SmartAlbum,
                    Name = ((DbPhysical)obj).Name,
                    NodeKind = uTreeNodeKind.Branch,
                    Nodes = new List<ITreeNode>(),
                    Object = obj
                };
            }
            else if (obj is FlickrAlbum)
            {
                return new TreeNodeDB()
                {
                    CollectionType = CollectionType.FlickrAlbum,
                    Name = ((DbPhysical)obj).Name,
                    NodeKind = uTreeNodeKind.Branch,
                    Nodes = new List<ITreeNode>(),
                    Object = obj
                };
            }
            else if (obj is GoogleAlbum)
            {
                return new TreeNodeDB()
                {
                    CollectionType = CollectionType.GoogleAlbum,
                    Name = ((DbPhysical)obj).Name,
                    NodeKind = uTreeNodeKind.Branch,
                    Nodes = new List<ITreeNode>(),
                    Object = obj
                };
            }
            else if (obj is SmugMugAlbum)
            {
                return new TreeNodeDB()
                {
                    CollectionType = CollectionType.SmugMugAlbum,
                    Name = ((DbPhysical)obj).Name,
                    NodeKind = uTreeNodeKind.Branch,
                    Nodes = new List<ITreeNode>(),
                    Object = obj
                };
            }
            else if (obj is Album)
            {
                return new TreeNodeDB()
                {
                    CollectionType = CollectionType.Album,
                    Name = ((DbPhysical)obj).Name,
                    NodeKind = uTreeNodeKind.Branch,
                    Nodes = new List<ITreeNode>(),
                    Object = obj
                };
            }
            else if (obj is Folder)
            {
                // Unlike albums, a folder's children are loaded eagerly and sorted, under a read
                // session on Db.
                Folder fold = (Folder)obj;

                List<ITreeNode> childNodes;

                using (new DBSessionRead(Db))
                    childNodes = Folder_GetContentSorted(fold).Cast<ITreeNode>().ToList();

                // The root folder gets the localized "My albums" title instead of its stored name.
                if (fold == RootFolder)
                {
                    return new TreeNodeDB()
                    {
                        CollectionType = CollectionType.AlbumDir_Root,
                        Name = TR.Tree.My_albums,
                        NodeKind = uTreeNodeKind.Branch,
                        Nodes = childNodes,
                        Object = obj
                    };
                }
                else
                    return new TreeNodeDB()
                    {
                        CollectionType = CollectionType.AlbumDir,
                        Name = ((DbPhysical)obj).Name,
                        NodeKind = uTreeNodeKind.Branch,
                        Nodes = childNodes,
                        Object = obj
                    };
            }
            else if (obj is TreeNodeDB)
            {
                return obj as TreeNodeDB;
            }
            return null;
        }

        /// <summary>
        /// Folders come first unless albumsFirst is set, and both lists exclude protected items.
        /// Albums follow the tree panel setting. Example with Newest: albums A, B and C created on
        /// days 1, 2 and 2 give B, C, A.
        /// </summary>
        public List<DbBase> Folder_GetContentSorted(Folder folder, bool albumsFirst = false)
        {
            List<DbBase> folders = Folder_FoldersWithOutProtected(folder).Cast<DbBase>().ToList();
            List<AlbumBase> albums = Folder_AlbumsWithOutProtected(folder).ToList();

            List<DbBase> sortedAlbums = new List<DbBase>();

            if (Settings.ProjectSettings.TreePanel.AlbumsSort == Tree_SortAlbums.Newest)
            {
                // Newest puts the newest album first; equal dates are ordered by name.
                sortedAlbums = albums.OrderByDescending(x => x.CreatedOn).ThenBy(x => x.Name).Cast<DbBase>().ToList();
            }
            else if (Settings.ProjectSettings.TreePanel.AlbumsSort == Tree_SortAlbums.Oldest)
            {
                // Oldest sorts by creation date ascending, with ties ordered by name.
                sortedAlbums = albums.OrderBy(x => x.CreatedOn).ThenBy(x => x.Name).Cast<DbBase>().ToList();
            }
            else
            {
                // Any setting other than Newest or Oldest sorts albums by name only.
                sortedAlbums = albums.OrderBy(x => x.Name).Cast<DbBase>().ToList();
            }

            // List.Sort with no comparer relies on the default comparison of the DbBase elements.
            folders.Sort();

            return (albumsFirst) ? sortedAlbums.Concat(folders).ToList() : folders.Concat(sortedAlbums).ToList(); ;
        }

        /// <summary>
        /// Produces the badge for a tree node: each recognized type takes its count from its own
        /// source, and null means no badge. Null is also returned for unrecognized types and for a
        /// safe with no open items. Checks run in order and the first match wins.
        /// </summary>
        public TreeNodeNumber GetTreeNodeNumber(ITreeNodeItemsCount obj)
        {
            TreeNodeNumber tnr = null;
            if (obj is EventSet)
            {
                tnr = new TreeNodeNumber()
                {
                    Count = EventSet_EventsWithOutProtected(((EventSet)obj)).Count()
                };
            }
            else if (obj is Last12MonthsQueryAlbum)
            {
                // Built-in query albums read their counts from MediaTypesCache, keyed by
                // collection type, instead of counting items.
                tnr = new TreeNodeNumber()
                {
                    Count = MediaTypesCache[CollectionType.Album_BuiltIn_Last12M]
                };
            }
            else if (obj is SafeSet)
            {
                var safeSetWithFolder = Safe_GetAllOpen();

                tnr = new TreeNodeNumber()
                {
                    Count = safeSetWithFolder.Count()
                };

                // An empty safe returns null rather than a zero count.
                if (tnr.Count == 0)
                {
                    tnr = null;
                }
            }
            else if (obj is TaggedQueryAlbum)
            {
                tnr = new TreeNodeNumber()
                {
                    Count = MediaTypesCache[CollectionType.Flagged]
                };
            }
            else if (obj is FavoritesQueryAlbum)
            {
                // Favorites always report 0 with Graphical set; no count is computed.
                tnr = new TreeNodeNumber()
                {
                    Count = 0,
                    Graphical = true
                };
            }
            else if (obj is Trash)
            {
                tnr = new TreeNodeNumber()
                {
                    Count = MediaTypesCache[CollectionType.Trash]
                };
            }
            else if (obj is EventSet_LastImport)
            {
                tnr = new TreeNodeNumber()
                {
                    Count = 0
                };
                // When the last import added items, the increase is reported with Graphical set;
                // otherwise the count falls back to the number of unprotected events. Example: an
                // increase of 5 gives Count 5 with Graphical true, and an increase of 0 gives the
                // event total.
                if (((EventSet_LastImport)obj).LastUpdateIncrease > 0)
                {
                    tnr.Count = ((EventSet_LastImport)obj).LastUpdateIncrease;
                    tnr.Graphical = true;
                }
                else
                {
                    tnr.Count = EventSet_EventsWithOutProtected(((EventSet)obj)).Count();
                }
            }
            else if (obj is LiveAlbum)
            {
                LiveAlbum lSet = obj as LiveAlbum;

                tnr = new TreeNodeNumber()
                {
                    Count = 0
                };
                // Live albums follow the same pattern, falling back to their unprotected file
                // count.
                if (lSet.LastUpdateIncrease() > 0)
                {
                    tnr.Count = lSet.LastUpdateIncrease();
                    tnr.Graphical = true;
                }
                else
                {
                    tnr.Count = PictureFileParent_FilesWithOutProtected(lSet).Count();
                }
            }
            else if (obj is PictureFileParent)
            {
                // Any other file-holding parent reports its file count.
                tnr = new TreeNodeNumber()
                {
                    Count = PictureFileParent_FilesCount(((PictureFileParent)obj))
                };
            }


            return tnr;
        }
        #endregion Reading objects

        #region VirtualFolderNode

        /// <summary>
        /// Exposes the virtual folder tree that Folders_BuildTree fills or Folders_ApplyRebuiltTree
        /// replaces.
        /// </summary>
        public ITreeNode VirtualFolders => _foldersTree;

        internal void Folders_BuildTree(bool removeNonexisting = false)
        {
            // Clearing first starts from an empty node list, so the tree holds only what the
            // current first paths produce; without it, paths are parsed into the existing nodes.
            if (removeNonexisting)
                _foldersTree.Nodes.Clear();

            GetActualFirstPaths().ForEach(x => Folders_ParsePathAndFill(_foldersTree, x));

            Folders_SortTree(_foldersTree);
        }

        /// <summary>
        /// Builds a complete tree from the given paths on a fresh root without touching
        /// _foldersTree; the result is swapped in with Folders_ApplyRebuiltTree.
        /// </summary>
        public VirtualFolderNode Folders_BuildTree_Detached(List<FirstPath> firstPaths)
        {
            VirtualFolderNode root = CreateFoldersRoot();

            firstPaths.ForEach(x => Folders_ParsePathAndFill(root, x));

            Folders_SortTree(root);

            return root;
        }

        public void Folders_ApplyRebuiltTree(VirtualFolderNode detachedRoot)
        {
            // Only the root's node list is taken over, so _foldersTree stays the same object and
            // holders of VirtualFolders see the new nodes.
            _foldersTree.Nodes = detachedRoot.Nodes;
        }

        /// <summary>
        /// Sorts each level by name with string.CompareTo, which is culture-sensitive, then
        /// recurses; every child must be a VirtualFolderNode or the cast throws.
        /// </summary>
        private void Folders_SortTree(VirtualFolderNode root)
        {
            root.Nodes.Sort((a, b) => ((TreeNodeDB)a).Name.CompareTo(((TreeNodeDB)b).Name));
            root.Nodes.ForEach(x => Folders_SortTree((VirtualFolderNode)x));
        }

        /// <summary>
        /// Returns the folder comparison that the tree panel's FoldersSort setting selects.
        /// </summary>
        private static Comparison<ITreeNode> Folders_SortComparer()
        {
            switch (Settings.ProjectSettings.TreePanel.FoldersSort)
            {
                case Tree_SortAlbums.RecentChanged:
                    // RecentChanged compares b to a on DateChanged, so the most recently changed folder
                    // comes first.
                    return (a, b) => ((VirtualFolderNode)b).DateChanged.CompareTo(((VirtualFolderNode)a).DateChanged);
                case Tree_SortAlbums.Oldest:
                    // Oldest compares a to b on DateCreated, so the oldest folder comes first;
                    // the same pairing of name and direction is used for albums in
                    // Folder_GetContentSorted.
                    return (a, b) => ((VirtualFolderNode)a).DateCreated.CompareTo(((VirtualFolderNode)b).DateCreated);
                case Tree_SortAlbums.Newest:
                    // Newest compares b to a on DateCreated, so the most recently created folder
                    // comes first.
                    return (a, b) => ((VirtualFolderNode)b).DateCreated.CompareTo(((VirtualFolderNode)a).DateCreated);
                // Any other setting sorts folders by node name.
                default:
                    return (a, b) => ((TreeNodeDB)a).Name.CompareTo(((TreeNodeDB)b).Name);
            }
        }
        #endregion
    }
}
