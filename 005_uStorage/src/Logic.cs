/*
 * Keeps the relations between stored objects as link records. Most links live in the
 * Instance.links list, while picture-file-to-parent pairs are keys of
 * Instance.PictureFiles.linksPictureFiles, whose stored values are never read here. Methods create
 * objects through Executor.Fabric and then link them, and they move an object by deleting its old
 * links of one kind before adding a new one. Deletions remove the object from
 * Instance.listAllObjects together with its link. Safe_RemoveFromSafe unlinks objects from a safe
 * and re-homes them under the root folder.
 */
using System.Linq;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace uStorage;
internal class Logic
{
	public Instance Instance;
	public InstanceExecutor Executor;

	#region Album

	internal uStorage.Data.Album Album_CreateNewInFolder(string name, uStorage.Data.Folder target_folder)
	{
		var album = Executor.Fabric.ConstructAlbum().Init(name);
		Instance.links.Add(new Link_Album_To_Folder(album, target_folder));
		return album;
	}
	#endregion

	#region EventSet

	internal void EventSet_RemoveEvent(uStorage.Data.Event e)
	{
		Instance.listAllObjects.Remove(e.objID);
		// Only links with the event on the A side are dropped, so the event leaves every set it
		// was in.
		Instance.links.RemoveAll(x => x is Link_Event_To_EventSet && x.A == e.objID);
	}

	internal void EventSet_AddEvent(uStorage.Data.Event e, uStorage.Data.EventSet set)
	{
		Instance.links.Add(new Link_Event_To_EventSet(e, set));
	}

	internal void EventSet_SetEvents(List<uStorage.Data.Event> es, uStorage.Data.EventSet set)
	{
		// Every link pointing at this set is cleared before one is added per event, so the set
		// ends up holding exactly the given list; an empty list empties it.
		Instance.links.RemoveAll(x => x is Link_Event_To_EventSet && x.B == set.objID);
		es.ForEach(x => Instance.links.Add(new Link_Event_To_EventSet(x, set)));
	}
	#endregion

	#region Folders

	internal void Folders_MoveAlbumToFolder(uStorage.Data.Albums.AlbumBase newChildAlbum, uStorage.Data.Folder targetFolder)
	{
		// Deleting all existing album-to-folder links first leaves the album in a single folder
		// after the move.
		Instance.links.RemoveAll(x => x is Link_Album_To_Folder && x.A == newChildAlbum.objID);
		Instance.links.Add(new Link_Album_To_Folder(newChildAlbum, targetFolder));
	}


	internal uStorage.Data.Folder Folders_CreateNewFolder(string newFolderName, uStorage.Data.Folder targetFolder)
	{
		var new_folder = Executor.Fabric.ConstructFolder(newFolderName);
		Instance.links.Add(new Link_FolderA_Inside_FolderB(new_folder, targetFolder));
		return new_folder;
	}

	internal void Folders_DeleteFolder(uStorage.Data.Folder f)
	{
		Instance.listAllObjects.Remove(f.objID);
		Instance.links.RemoveAll(x => x is Link_FolderA_Inside_FolderB && x.A == f.objID);
	}

	internal void Folders_AddFolderIntoFolder(uStorage.Data.Folder folder, uStorage.Data.Folder parent)
	{
		Instance.links.RemoveAll(x => x is Link_FolderA_Inside_FolderB && x.A == folder.objID);
		Instance.links.Add(new Link_FolderA_Inside_FolderB(folder, parent));
	}
	#endregion

	#region PictureFile

	internal void RegisterParent(uStorage.Data.PictureFile file, uStorage.Data.PictureFileParent parent)
	{
		// Returns early when the pair is already a key; TryAdd below would also leave an existing
		// key untouched.
		if (Instance.PictureFiles.linksPictureFiles.ContainsKey(new Link_PictureFile_To_Parent(file.ObjID, parent.ObjID)))
		{
			return; // already there
		}
		Instance.PictureFiles.linksPictureFiles.TryAdd(new Link_PictureFile_To_Parent(file.objID, parent.objID), 0);
	}

	internal void AttachParentNoCheck(uStorage.Data.PictureFile file, uStorage.Data.PictureFileParent parent)
	{
		Instance.PictureFiles.linksPictureFiles.TryAdd(new Link_PictureFile_To_Parent(file.objID, parent.objID), 0); // can't have duplicates
	}

	internal void RegisterParent(
		List<uStorage.Data.PictureFile> files,
		uStorage.Data.PictureFileParent parent
		)
	{
		// Each file's current links are looked up once, and a link is added only where none
		// already points at this parent. With files 7 and 9, where only 7 is already under parent
		// 3, just the pair (9, 3) is added.
		var map = GetParentsToFilesMap(files);

		for (int i = 0; i < files.Count; i++)
		{
			if (map[files[i].objID].Where(x => x.B == parent.ObjID).ToList().Count == 0)
			{
				Instance.PictureFiles.linksPictureFiles.TryAdd(new Link_PictureFile_To_Parent(files[i].objID, parent.objID), 0);
			}
		}
	}

	internal Dictionary<int, List<Link_PictureFile_To_Parent>> GetParentsToFilesMap(List<uStorage.Data.PictureFile> files)
	{
		// Every requested file id gets an entry, even with no links, so callers can index the map
		// by any of the files without a missing-key error; repeated files share one entry.
		var map = new Dictionary<int, List<Link_PictureFile_To_Parent>>();

		for (int i = 0; i < files.Count; i++)
		{
			if (!map.ContainsKey(files[i].objID))
			{
				map.Add(files[i].objID, new List<Link_PictureFile_To_Parent>());
			}
		}

		foreach (var link in Instance.PictureFiles.linksPictureFiles.Where(x => map.ContainsKey(x.Key.FileId)).ToList())
		{
			map[link.Key.A].Add(link.Key);
		}

		return map;
	}

	internal void UnregisterParent(
		List<uStorage.Data.PictureFile> files,
		uStorage.Data.PictureFileParent parent
		)
	{
		var map = GetParentsToFilesMap(files);


		HashSet<int> files_ids = Executor.Safe_GetAllObjectsByType<uStorage.Data.PictureFile>().Select(x => x.objID).ToHashSet();
		for (int i = 0; i < files.Count; i++)
		{
			// A null parent selects all of a file's links, detaching it from every parent;
			// otherwise only the links to that parent go.
			var links_to_remove = map[files[i].objID].Where(x => parent == null || x.B == parent.ObjID).ToList();
			if (links_to_remove.Any())
			{
				foreach (var link in links_to_remove)
				{
					Instance.PictureFiles.linksPictureFiles.TryRemove(link, out _);
					map[files[i].objID].Remove(link);
				}
			}
		}
	}

	#endregion

	#region PictureFileParent

	/// <summary>
	/// Links whose parent resolves through Executor.Obj to from are removed, then the to parent is
	/// registered; a file not under from is simply added to to. ToList materialises the matches
	/// before UnregisterParent changes the dictionary being queried.
	/// </summary>
	internal void MovePictureFileFromTo(uStorage.Data.PictureFile picturefile, uStorage.Data.PictureFileParent from, uStorage.Data.PictureFileParent to)
	{
		// Remove from current parent
		foreach (var parent in Instance.PictureFiles.linksPictureFiles
			.Where(x => (uStorage.Data.PictureFile)Executor.Obj(x.Key.FileId) == picturefile)
			.Select(x => (uStorage.Data.PictureFileParent)Executor.Obj(x.Key.ParentId))
			.Where(x => x == from)
			.ToList())
		{
			UnregisterParent([picturefile], parent);
		}

		// Add to the new parent
		RegisterParent(picturefile, to);
	}

	internal void DelAllPictureFiles(uStorage.Data.PictureFileParent parent)
	{
		// Only the parent's file-to-parent links are removed; the files themselves are not deleted
		// here.
		UnregisterParent(Executor.PictureFileParent_Files(parent).ToList(), parent);
	}
	#endregion


	#region File-Box (Safe)
	internal void Safe_AddToSafe(uStorage.Data.Safe safe, List<uStorage.Data.DbPhysical> list)
	{
		list.ForEach(obj => Instance.links.Add(new Link_Safe_To_DbBase(safe, obj)));
	}

	internal List<int> Safe_RemoveFromSafe(uStorage.Data.Safe safe, List<uStorage.Data.DbPhysical> list)
	{
		var hash1 = list.Select(x => x.objID).ToHashSet();
		Instance.links.RemoveAll(x => x is Link_Safe_To_DbBase && x.A == safe.objID && hash1.Contains(x.B));

		// The root folder is the one whose folder link has B equal to 0; First throws if no such
		// link exists.
		var folder_root_group = Instance.links.Where(x => x is Link_FolderA_Inside_FolderB && x.B == 0).Select(x => x.GetA(Executor) as uStorage.Data.Folder).First();

		var files_map = new Dictionary<int, List<int>>();
		foreach (var obj in list)
		{
			// An album with no folder link is attached to the root folder. One whose GetB folder
			// is not in Instance.elements has its link retargeted to the root folder. Folders
			// below follow the same rule.
			if (obj is uStorage.Data.Album or uStorage.Data.SmartAlbum)
			{
				var f = Instance.links.Where(x => x is Link_Album_To_Folder && x.A == obj.objID).Cast<Link_Album_To_Folder>().FirstOrDefault();
				if (f == null)
				{
					Instance.links.Add(new Link_Album_To_Folder((uStorage.Data.Albums.AlbumBase)obj, folder_root_group));
				}
				else if (!Instance.elements.Contains(f.GetB(Executor)))
				{
					f.B = folder_root_group.objID;
				}
			}
			else if (obj is uStorage.Data.Folder)
			{
				var f = Instance.links.Where(x => x is Link_FolderA_Inside_FolderB && x.A == obj.objID).Cast<Link_FolderA_Inside_FolderB>().FirstOrDefault();
				if (f == null)
				{
					Instance.links.Add(new Link_FolderA_Inside_FolderB((uStorage.Data.Folder)obj, folder_root_group));
				}
				else if (!Instance.elements.Contains(f.GetB(Executor)))
				{
					f.B = folder_root_group.objID;
				}
			}
			else if (obj is uStorage.Data.PictureFile)
			{
				files_map.Add(obj.objID, new List<int>()); // later we'll check how many parents they have
			}
		}

		// Now taking care of pictures
		var to_be_moved_to_root = new List<int>();
		if (files_map.Count > 0)
		{
			// find files' parents
			foreach (var link in Instance.PictureFiles.linksPictureFiles.Where(x => files_map.ContainsKey(x.Key.FileId)).ToList())
			{
				// Parents are also appended to the returned list once per link, so a file in
				// albums 10 and 11 adds both ids, and a parent shared by two files appears twice.
				files_map[link.Key.A].Add(link.Key.B);
				to_be_moved_to_root.Add(link.Key.B);
			}

			// are there pictures that have no parents at all? Putting them all into a new album in the root folder
			var files_with_no_parents = files_map.Keys.Where(x => files_map[x].Count == 0);
			if (files_with_no_parents.Count() > 0)
			{
				var new_album = Executor.ExecCommand(new uStorage.Command.Album_CreateNewInFolder(folder_root_group, "<out of the safe-box>"));
				foreach (var id in files_with_no_parents)
				{
					Executor.ExecCommand(new uStorage.Command.PictureFileParent_AddPictureFile(new_album, (uStorage.Data.PictureFile)Executor.Obj(id)));
				}
			}
		}

		return to_be_moved_to_root;
	}
	#endregion

	#region Timeline
	internal void Timeline_AddToExcluded(uStorage.Data.Event ev)
	{
		// Exclusion is the presence of this link; adding an event twice yields two links, and the
		// removal below deletes them all.
		Instance.links.Add(new Link_Event_Is_ExcludedFromTimeline(ev));
	}

	internal void Timeline_RemoveFromExcluded(uStorage.Data.Event ev)
	{
		Instance.links.RemoveAll(x => x is Link_Event_Is_ExcludedFromTimeline && x.A == ev.objID);
	}

	public IEnumerable<uStorage.Data.Event> Timeline_GetExcluded()
	{
		// The query is lazy, so it reflects the links when the caller enumerates it.
		return Instance.links.Where(x => x is Link_Event_Is_ExcludedFromTimeline).Select(x => x.GetA(Executor)).Cast<uStorage.Data.Event>();
	}
	#endregion

}
