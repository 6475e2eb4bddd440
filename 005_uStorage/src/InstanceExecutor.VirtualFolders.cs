/*
 * Builds and queries the virtual folder tree over picture folders and gathers the pictures that
 * belong to each folder. Folder identity comes from FirstPath objects and from
 * Library.PictureFiles.index_FirstPath, which maps path keys to object ids that Obj turns back
 * into FirstPath. Picture lookups scan _library.Files, group each file by its fileFirstPath, and
 * skip any file whose id is returned by Safe_GetAllClosedPictureFiles. Folders_GetListSnapshot and
 * Folders_BuildList_Detached split the work: the first reads library state, and the second builds
 * a separate tree from that copy without touching _foldersTree.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using uCoreServices;
using uCoreServices.Interfaces;
using System.Threading.Tasks;
using static uCoreServices.Settings;
using uCoreServices.TreeView;
using uPhoto;
using uStorage.Data;

namespace uStorage;

public partial class InstanceExecutor
{
    /// <summary>
    /// Adds one node for each backslash segment of pathObj.Original under root, reusing an existing
    /// child when its Name and Tag match case-insensitively, and then descends into it. The last
    /// node of the chain gets pathObj itself as its Object. For example, "C:\Photos\2020" gives the
    /// tag "C:\" and the nodes "C:", "Photos" and "2020".
    /// </summary>
    private void Folders_ParsePathAndFill(VirtualFolderNode root, FirstPath pathObj)
    {
        var path = pathObj.Original;
        string tag = null;
        var unc = false;

        if (string.IsNullOrEmpty(path))
            return;
        
        // For a UNC path the tag is taken from pathObj.Path up to the backslash that ends the
        // server name, so "\\server\share" gives "\\server". A bare "\\" has no server and adds
        // nothing.
        if (path.StartsWith(@"\\"))
        {
            if (path.Length > 2)
            {
                unc = true;
                tag = pathObj.Path[..pathObj.Path.IndexOf('\\', 2)];
            }
            else
            {
                return;
            }
        }
        else
        {
            // For a local path the tag is the first three characters, such as "C:\".
            if (path.Length > 3)
                tag = path.Substring(0, 3);
            else
                tag = path;
        }

        var folders = path.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
        VirtualFolderNode current = null;
        var computed = unc ? @"\\" : "";
        foreach (var folderName in folders)
        {
            // computed holds the path built so far, always ending in a backslash, such as "C:\"
            // and then "C:\Photos\".
            computed += folderName + "\\";
            current =root.Nodes.Select(x=> x as VirtualFolderNode).FirstOrDefault(x=> x.Name.Equals(folderName, StringComparison.InvariantCultureIgnoreCase) && x.Tag.Equals(tag, StringComparison.InvariantCultureIgnoreCase));

            if (current == null)
            {
                current = new VirtualFolderNode
                {
                    Name = folderName,
                    NodeKind = uTreeNodeKind.Collection,
                    Nodes = new List<ITreeNode>(),
                    Object = unc ? computed.TrimEnd('\\') : Path.Combine(tag, computed),
                    Tag = tag,
                    Parent = root,
                    FirstPath = pathObj
                };
 
                // The node for the server segment itself, whose computed text is the tag plus a
                // backslash, becomes FolderUnc. A drive segment ending in ":\" becomes FolderRoot,
                // and every deeper segment is a plain Folder.
                if (unc && computed.Equals(tag + "\\", StringComparison.InvariantCultureIgnoreCase))
                {
                    current.CollectionType = CollectionType.FolderUnc;
                }
                else if (computed.EndsWith(":\\"))
                {
                    current.CollectionType = CollectionType.FolderRoot;
                }
                else
                {
                    current.CollectionType = CollectionType.Folder;
                }
                
                root.Nodes.Add(current);
            }
           
            
            root = current;
 
        }

        // This replaces the path string set above, so only the deepest node holds the FirstPath
        // object.
        current.Object = pathObj;
    }
    
   
    /// <summary>
    /// Returns one list per distinct requested FirstPath. The hidden ".picasaoriginals" and
    /// ".thumbnails" subfolders of each requested path also get their own keys when they appear in
    /// the index.
    /// </summary>
    public Dictionary<FirstPath, List<PictureFile>> Folders_GetPicturesByFirstPath(List<FirstPath> paths)
    {
        var result = paths.Distinct().ToDictionary(x=> x, y=> new List<PictureFile>());
        
        // The loop runs over a copy of the keys, so subfolders added here are not searched again
        // for their own hidden subfolders.
        foreach (var firstPath in result.Keys.ToList())
        {
            //picasa folders
            var picasaPath = firstPath.Path.ToLowerInvariant() + "\\.picasaoriginals";
            FirstPath picasaNode = null;
            if (Library.PictureFiles.index_FirstPath.TryGetValue(picasaPath, out var id))
            {
                picasaNode = Obj(id) as FirstPath;
            }
            if(picasaNode!=null && !result.ContainsKey(picasaNode))
                result.Add(picasaNode, new List<PictureFile>());
            
            //thumbnail folders
            picasaPath = firstPath.Path.ToLowerInvariant() + "\\.thumbnails";
            if (Library.PictureFiles.index_FirstPath.TryGetValue(picasaPath, out var id2))
            {
                picasaNode = Obj(id2) as FirstPath;
            }
            if(picasaNode!=null && !result.ContainsKey(picasaNode))
                result.Add(picasaNode, new List<PictureFile>());
        }

        // Pictures in this set are left out of every list. Only the keys are used.
        var picturesForCleaning =
            Safe_GetAllClosedPictureFiles().ToDictionary(x => x.ObjID, y => string.Empty);
        
        
        // A file lands in a list only when its first path is one of the keys, so pictures in
        // deeper subfolders are not included.
        foreach (var file in _library.Files)
        {
            if (!picturesForCleaning.ContainsKey(file.objID) && result.ContainsKey(Pic_FileFirstPath(file)))
            {
                result[Pic_FileFirstPath(file)].Add(file);
            }
        }


        return result;
    }
    
    /// <summary>
    /// Searches depth-first for the node whose Nodes directly contain node. Returns null when node
    /// is not found anywhere under root.
    /// </summary>
    public VirtualFolderNode Folders_GetParent(VirtualFolderNode root, VirtualFolderNode node)
    {
        if(root.Nodes.Contains(node))
        {
            return root;
        }

        foreach (var child in root.Nodes.Cast<VirtualFolderNode>())
        {
            var result = Folders_GetParent(child, node);
            if (result != null)
                return result;
        }
        return null;
    }
    
    /// <summary>
    /// Searches _foldersTree depth-first for the node whose Object is a FirstPath with the same
    /// ObjID as fp.
    /// </summary>
    public VirtualFolderNode Folders_FindNodeByFirstPath(FirstPath fp)
    {
        VirtualFolderNode Walk(VirtualFolderNode node)
        {
            if (node.Object is FirstPath nodeFp && nodeFp.ObjID == fp.ObjID)
                return node;
            foreach (var child in node.Nodes.Cast<VirtualFolderNode>())
            {
                var found = Walk(child);
                if (found != null) return found;
            }
            return null;
        }
        
        var r = Walk(_foldersTree);
        return r;
    }
    
    /// <summary>
    /// Rebuilds _foldersTree in place as a flat list of the library's folders that contain files.
    /// </summary>
    internal void Folders_BuildList(bool removeNonexisting = false)
    {
        _foldersTree.Nodes.Clear();
        Folders_FillList(_foldersTree, Library.PictureFiles.FirstPaths(), Folders_GetValidFirstPaths());
    }

    /// <summary>Какие FirstPath полезны дереву папок (есть ≥1 файл в library.files).</summary>
    internal HashSet<FirstPath> Folders_GetValidFirstPaths()
    {
        // Reduces the file table to its distinct fileFirstPath ids in parallel, then resolves each
        // id through Obj.
        return Library.PictureFiles.files.AsParallel().Select(x => x.Value.fileFirstPath).ToHashSet().Select(x => (Obj(x) as FirstPath))
            .ToHashSet();
    }

    /// <summary>
    /// Ответственность instance-потока: чтение library state, возвращает чистую копию.
    /// После возврата поток дерева работает только с этой копией.
    /// </summary>
    public (List<FirstPath> FirstPaths, HashSet<FirstPath> Valid) Folders_GetListSnapshot()
    {
        return (Library.PictureFiles.FirstPaths(), Folders_GetValidFirstPaths());
    }
    
    /// <summary>
    /// Adds one flat child to target for each FirstPath in valid, named after the last segment of
    /// its Original path, then sorts the children and drops the hidden picasa and thumbnail
    /// folders.
    /// </summary>
    private void Folders_FillList(VirtualFolderNode target, IEnumerable<FirstPath> firstPaths, HashSet<FirstPath> valid)
    {
        foreach (var firstPath in firstPaths)
        {
            if (!valid.Contains(firstPath)) continue;

            var sp = firstPath.Original.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
            var node = new VirtualFolderNode
            {
                Name = sp[^1],
                NodeKind = uTreeNodeKind.Collection,
                Nodes = new List<ITreeNode>(),
                Object = firstPath,
                Tag = null,
                Parent = target
            };

            node.CollectionType = CollectionType.Folder;
            target.Nodes.Add(node);
        }

        // Folder dates are read from disk only when a non-default sort is chosen, in parallel
        // because each call touches the file system.
        if (Settings.ProjectSettings.TreePanel.FoldersSort != Tree_SortAlbums.Default)
        {
            Parallel.ForEach(target.Nodes.Cast<VirtualFolderNode>(), node =>
            {
                node.DateCreated = node.DateChanged = new DateTime(2000, 1, 1);
                try
                {
                    var di = new DirectoryInfo(((FirstPath)node.Object).Original);
                    if (di.Exists)
                    {
                        node.DateChanged = di.LastWriteTime;
                        node.DateCreated = di.CreationTime;
                    }
                }
                catch { /* протухший путь — даты остаются 2000-01-01 */ }
            });
        }

        // The ".picasaoriginals" match is case-sensitive, while ".thumbnails" is matched ignoring
        // case.
        target.Nodes.Sort(Folders_SortComparer());
        target.Nodes.RemoveAll(x => x is VirtualFolderNode n && n.Name.Equals(".picasaoriginals"));
        target.Nodes.RemoveAll(x => x is VirtualFolderNode n && n.Name.Equals(".thumbnails", StringComparison.OrdinalIgnoreCase));
    }
    
   
    // Чистый builder без побочных эффектов на _foldersTree.
    public VirtualFolderNode Folders_BuildList_Detached(List<FirstPath> firstPaths, HashSet<FirstPath> valid)
    {
        // The root is new and separate, so filling it does not change _foldersTree.
        var root = CreateFoldersRoot();
        Folders_FillList(root, firstPaths, valid);
        return root;
    }
    
    private static VirtualFolderNode CreateFoldersRoot()
    {
        return new VirtualFolderNode
        {
            Nodes = new List<ITreeNode>(),
            Name = TR.Tree.FOLDERS,
            NodeKind = uTreeNodeKind.VirtualFolder,
            Customizable = true
        };
    }

    /// <summary>
    /// Первые N фото из виртуальной папки (включая вложенные), без сборки полного списка.
    /// Поиск папок — prefix-сравнением индекса _firstPath.
    /// </summary>
    public List<PictureFile> VirtualFolder_GetFirstPictures(VirtualFolderNode node, int count)
    {
        // Path keys are compared after the root is lowercased and stripped of trailing
        // backslashes. Matching "root\" as a prefix stops "c:\photos" from matching "c:\photos2".
        if (count <= 0 || node.Object == null)
            return new List<PictureFile>();

        var root = node.Object.ToString().ToLowerInvariant().TrimEnd('\\');
        var rootPrefix = root + "\\";
        // Depth is the number of backslashes. With root "c:\photos", the folder itself sorts at
        // depth 0, "c:\photos\a" at 1 and "c:\photos\a\b" at 2.
        var rootDepth = root.Count(c => c == '\\');

        var disabled = Safe_GetAllClosedPictureFiles().Select(x => x.objID).ToHashSet();

        List<int> folderIds;
        Dictionary<int, List<PictureFile>> subfolders;
        List<PictureFile> result;
        using (new DBSessionRead(Db))
        {
            // Порядок сканирования подпапок фиксируем по глубине и пути,
            // чтобы превью были детерминированы.
            folderIds = Library.PictureFiles.index_FirstPath
                .Where(x => x.Key == root || x.Key.StartsWith(rootPrefix))
                .OrderBy(x => x.Key.Count(c => c == '\\') - rootDepth)
                .ThenBy(x => x.Key, StringComparer.Ordinal)
                .Select(x => x.Value)
                .ToList();

            if (folderIds.Count == 0)
                return new List<PictureFile>();

            // Каждая подпапка набирает свои count живых превью, из них берём первые
            // count в порядке сканирования. Предел памяти: |подпапки попавшие в
            // индекс|*count, не весь библиотечный fileFirstPath индекс.
            subfolders = folderIds.ToDictionary(id => id, _ => new List<PictureFile>());
            // The folder itself, or its shallowest indexed subfolder, is scanned first. Once its
            // bucket holds count pictures, the final result can only come from that bucket, so the
            // scan stops early.
            var first = subfolders[folderIds[0]];
            foreach (var pic in _library.Files)
            {
                if (subfolders.TryGetValue(pic.fileFirstPath, out var bucket)
                    && bucket.Count < count
                    && !disabled.Contains(pic.objID))
                {
                    bucket.Add(pic);
                    // папка первого сканируемого пути набралась — дальше ничего не сдвинется
                    if (ReferenceEquals(bucket, first) && first.Count >= count) break;
                }
            }
        }

        // Buckets are joined in scan order until count is reached. With count 3, a first folder
        // holding 1 picture and a second holding 5, the result is 1 picture plus 2.
        result = new List<PictureFile>(count);
        foreach (var id in folderIds)
        {
            result.AddRange(subfolders[id].Take(count - result.Count));
            if (result.Count >= count) break;
        }

        return result;
    }

    /// <summary>
    /// Серединный файл на каждый first_path, без полной сборки списка файлов папки.
    /// </summary>
    public Dictionary<int, int> Folders_GetCoverFiles(IReadOnlyCollection<FirstPath> paths)
    {
        // Maps each FirstPath ObjID to the id of its middle live picture, in _library.Files order.
        // Paths without live pictures get no entry.
        var result = new Dictionary<int, int>();
        if (paths.Count == 0) return result;

        var picturesForCleaning =
            Safe_GetAllClosedPictureFiles().Select(x => x.objID).ToHashSet();

        var distinct = paths.Select(x => x.ObjID).Distinct();
        var buckets = distinct.ToDictionary(id => id, _ => new List<int>());

        using (new DBSessionRead(Db))
        {
            // Единый проход по всем файлам.
            foreach (var pic in _library.Files)
            {
                if (buckets.TryGetValue(pic.fileFirstPath, out var bucket)
                    && !picturesForCleaning.Contains(pic.objID))
                {
                    bucket.Add(pic.objID);
                }
            }
        }

        foreach (var (fpId, ids) in buckets)
        {
            if (ids.Count > 0)
                result[fpId] = ids[ids.Count / 2];
        }
        return result;
    }

    private static readonly ConcurrentDictionary<int, object> _coverLocks = new();

    public List<IThumbObject> VirtualFolder_GetContent(VirtualFolderNode node, bool nested)
    {
        // Without nesting, the result is the node's child nodes followed by the pictures of its
        // exact folder, plus that folder's hidden picasa and thumbnail folders. If the folder's
        // path is not in the index, only the child nodes are returned.
        if (node.Object == null) return new List<IThumbObject>();

        if (!nested)
        {
            var result = node.Nodes.Cast<IThumbObject>().ToList();
            var c = node.Object.ToString().ToLowerInvariant().TrimEnd('\\');
            if (Library.PictureFiles.index_FirstPath.TryGetValue(c, out var objId))
            {
                var firstPath = Obj(objId) as FirstPath;
                result.AddRange(Folders_GetPicturesByFirstPath(new() { firstPath })
                    .Values.SelectMany(x => x).Cast<IThumbObject>());
            }
            return result;
        }
        else
        {
            // With nesting, the result is the pictures of every indexed folder at or below the
            // node's path, found by the same prefix rule as VirtualFolder_GetFirstPictures, and it
            // contains no child nodes.
            var pathN = node.Object.ToString().ToLowerInvariant().TrimEnd('\\');
            return Folders_GetPicturesByFirstPath(Library.PictureFiles.index_FirstPath.Where(x => x.Key == pathN || x.Key.StartsWith(pathN + "\\"))
                    .Select(x => Obj(x.Value) as FirstPath).ToList()).Values
                    .SelectMany(x => x).Cast<IThumbObject>().ToList();
        }
    }
}
