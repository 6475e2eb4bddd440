/*
 * Builds and restores the library tree and holds a few model-wide upkeep steps. RefreshTreeView
 * first makes sure each built-in node object exists on the ApplicationModel, then wraps them in
 * tree nodes held by the model's PersistentNodes store, groups those into sections under one root
 * and gives the root to the navigation model. RestoreExpandedNodes reads that root back from the
 * store, so it does nothing until RefreshTreeView has run and a navigation model is present. The
 * cache drop and the upload restart work on the model and the task scheduler only and don't touch
 * the tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Calretec.Models;
using Calretec.UI;
using Calretec.WinUI.LibraryNavigation;
using uCoreServices;
using uCoreServices.TreeView;
using uPhoto;
using uPhoto.Controls;
using uStorage;
using uStorage.Data;
using uStorage.Data.Albums;
using static uStorage.DB;
using Tree = uPhoto.TR.Tree;

/// <summary>
/// Builds the library navigation tree (sections of fixed nodes, the albums and the folders) and
/// keeps the caches the tree and the thumbnails share.
/// </summary>
internal static class CallbackHolder
{
	/// <summary>
	/// Builds the tree from the library: the fixed nodes are made once and kept on the model (the
	/// handlers compare the current object with them), the sections are made again each time.
	/// </summary>
	internal static void RefreshTreeView()
	{
		ApplicationModel model = ApplicationModel.CurrentModel;
		// Without a model there is nothing to hang the nodes on, and no tree is built.
		if (model == null)
			return;
		// Must come first: each Leaf wraps one of the model's node objects, which would otherwise
		// still be null.
		CreateNodes(model);

		// The store is made once and reused; every refresh replaces its tree node fields with new
		// ones.
		PersistentNodes store = model.NodeStore ??= new PersistentNodes();
		store.lib_Photos = Leaf(Tree.Photos, CollectionType.Photos, model.PhotosNode);
		store.lib_Events = Leaf(Tree.Events, CollectionType.Events, model.EventsNode);
		store.lib_Faces = Leaf(Tree.People, CollectionType.Faces, model.FacesNode);
		store.lib_Places = Leaf(Tree.Places, CollectionType.Places, model.MapNode);
		store.lib_Favorites = Leaf(Tree.Favorites, CollectionType.Photos, model.FavoritesNode);
		store.lib_Flagged = Leaf(Tree.Flagged, CollectionType.Flagged, model.TaggedNode);
		store.lib_LastImport = Leaf(Tree.Last_Import, CollectionType.LastImport, model.LastImportNode);
		store.lib_Dublicates = Leaf(Tree.Duplicates, CollectionType.Duplicates, model.DuplicatesNode);
		store.lib_Protected = Leaf(Tree.Protected, CollectionType.Protected, model.ProtectedNode);
		store.lib_Trash = Leaf(Tree.Trash, CollectionType.Trash, model.TrashNode);
		store.lib_Importing = Leaf(Tree.Import_Files, CollectionType.None, model.ImportProgressNode);
		store.lib_ImportBrowser = Leaf(Tree.Import_to_Library, CollectionType.None, model.ImportBrowserNode);
		// Children appear in the order given, as Section adds them in the order they are listed.
		store.lib_LIBRARY = Section(Tree.LIBRARY, store.lib_Photos, store.lib_Events, store.lib_Faces, store.lib_Places,
			store.lib_Favorites, store.lib_Flagged, store.lib_LastImport, store.lib_Dublicates, store.lib_Protected,
			store.lib_Trash, store.lib_ImportBrowser);

		store.lib_HDR = Leaf(Tree.HDR, CollectionType.HDR, model.HdrNode);
		store.lib_Panoramas = Leaf(Tree.Panoramas, CollectionType.None, model.PanoramasNode);
		store.lib_Portrait = Leaf(Tree.Portrait, CollectionType.None, model.PortraitNode);
		store.lib_Videos = Leaf(Tree.Videos, CollectionType.None, model.VideosNode);
		store.lib_Selfies = Leaf(Tree.Selfies, CollectionType.None, model.SelfiesNode);
		store.lib_LongExposure = Leaf(Tree.LongExposure, CollectionType.None, model.LongExposureNode);
		store.lib_Screenshots = Leaf(Tree.Screenshots, CollectionType.None, model.ScreenshotsNode);
		store.lib_Instagram = Leaf(Tree.Instagram, CollectionType.None, model.InstagramNode);
		// RAW is a fixed label, not a translated one.
		store.lib_RAW = Leaf("RAW", CollectionType.None, model.RawNode);
		store.lib_MEDIATYPES = Section(Tree.MEDIATYPES, store.lib_HDR, store.lib_Panoramas, store.lib_Portrait, store.lib_Videos,
			store.lib_Selfies, store.lib_LongExposure, store.lib_Screenshots, store.lib_Instagram, store.lib_RAW);

		store.lib_FlickrAlbumsSet = Leaf(Tree.Flickr, CollectionType.FlickrAlbum, model.FlickrNode);
		store.lib_GoogleAlbumsSet = Leaf(Tree.Google, CollectionType.GoogleAlbum, model.GoogleNode);
		store.lib_SmugMugAlbumsSet = Leaf(Tree.SmugMug, CollectionType.None, model.SmugMugNode);
		store.lib_WEB = Section(Tree.WEB, store.lib_FlickrAlbumsSet, store.lib_GoogleAlbumsSet, store.lib_SmugMugAlbumsSet);

		// Albums are a section whose child is the library's root folder, not a set of leaves.
		store.lib_ALBUMS = new TreeNodeBase(Tree.ALBUMS, uTreeNodeKind.Section, CollectionType.Album);
		// The devices section lists the memory cards and devices the drive watcher knows (DriveNode).
		store.lib_DEVICES = new TreeNode_Devices { Name = Tree.DEVICES, NodeKind = uTreeNodeKind.Section, CollectionType = CollectionType.Device, DrivesManager = model.DriveWatcher ??= new DrivesManager() };
		// With no library loaded the albums section stays empty; the tree is still built and
		// shown.
		if (DB.IsLoaded)
		{
			// The root folder is read under a read session of the library.
			using (new DBSessionRead(DBInstance))
				store.lib_ALBUMS.Nodes.Add(DBInstance.Executor.RootFolder);
		}

		store.lib_Root = new TreeNodeBase(Tree.My_Collection, uTreeNodeKind.Root, CollectionType.None);
		// The five sections under the root, top to bottom.
		store.lib_Root.Nodes.AddRange(new ITreeNode[] { store.lib_LIBRARY, store.lib_ALBUMS, store.lib_MEDIATYPES, store.lib_WEB, store.lib_DEVICES });

		// Giving the root to the navigation model is what shows the rebuilt tree; without that
		// model the store is still filled.
		if (model.LibraryNavigationModel != null)
			model.LibraryNavigationModel.DataSource = store.lib_Root;
	}

	/// <summary>Opens again the tree nodes that were open when the program was closed last.</summary>
	internal static void RestoreExpandedNodes()
	{
		ApplicationModel model = ApplicationModel.CurrentModel;
		ILibraryNavigationRoot(model, out var navigation, out var root);
		if (navigation == null || root == null)
			return;
		// With no saved settings the list is empty and no node is expanded by key.
		List<string> keys = uCoreServices.Settings.ProjectSettings?.TreePanel?.ExpandedKeys ?? new List<string>();
		foreach (ITreeNode node in LibraryNavigationViewModel.Flatten(root))
		{
			// Nodes match by their shown name, so every node whose name was saved is expanded, and
			// the others stay closed.
			if (node is ITreeNodeDescriptor d && keys.Contains(d.GetName()))
				navigation.ExpandNode(node);
		}
		// Checking for false means missing settings leave the media types section collapsed.
		if (uCoreServices.Settings.ProjectSettings?.TreePanel?.MediaTypesIsCollapsed == false)
			navigation.ExpandNode(model.NodeStore.lib_MEDIATYPES);
	}

	/// <summary>After the settings changed, the uploads queue starts again under them.</summary>
	internal static void ResumeUploadsAfterSettingsChange()
	{
		// Runs on the thread pool; the caller returns at once and is not told how the restart
		// went.
		Task.Run(async () =>
		{
			// The stop is awaited before the start, so the scheduler isn't started while the old
			// run is still stopping.
			await Calretec.BusinessLogic.TaskScheduler.TaskScheduler.Instance.StopAsync();
			Calretec.BusinessLogic.TaskScheduler.TaskScheduler.Instance.Start();
		});
	}

	/// <summary>Drops the cached node and album pictures, so they are drawn again from the library.</summary>
	internal static void DropVariousPictureSizesCache()
	{
		ApplicationModel model = ApplicationModel.CurrentModel;
		if (model == null)
			return;
		// ClearCache runs only when both caches exist; each existing cache is then emptied on its
		// own as well.
		if (model.NodeThumbCache != null && model.ParentThumbCache != null)
			model.ClearCache();
		model.NodeThumbCache?.Clear();
		model.ParentThumbCache?.Clear();
	}

	private static void ILibraryNavigationRoot(ApplicationModel model, out Calretec.BusinessLogic.ILibraryNavigation navigation, out ITreeNode root)
	{
		// A null model gives two nulls, which the caller treats as nothing to restore.
		navigation = model?.LibraryNavigationModel;
		root = model?.NodeStore?.lib_Root;
	}

	private static void CreateNodes(ApplicationModel model)
	{
		// ??= keeps an instance made by an earlier refresh, so the same node object stays on the
		// model across rebuilds and comparisons with a node held earlier still match.
		model.HomeNode ??= new Node_Home();
		model.PhotosNode ??= new Node_Photos();
		model.DayPhotosNode ??= new Node_Photos_ByDays();
		model.HolidayPhotosNode ??= new Node_Photos_ByHolidays();
		model.YearsNode ??= new Node_Years();
		model.MonthsNode ??= new Node_Months();
		model.TimelineNode ??= new Node_Timeline();
		model.EventsNode ??= new Node_Events();
		model.FacesNode ??= new Node_Faces();
		model.UnnamedFacesNode ??= new Node_Faces_Unnamed();
		model.MapNode ??= new Node_Map();
		model.PlacePhotosNode ??= new Node_Photos_ByPlaces();
		model.FavoritesNode ??= new Node_Favorites();
		model.TaggedNode ??= new Node_Tagged();
		model.LastImportNode ??= new Node_LastImport();
		model.Last12Node ??= new Node_Last12();
		model.DuplicatesNode ??= new Node_Duplicates();
		model.ProtectedNode ??= new Node_Protected();
		model.TrashNode ??= new Node_Trash();
		model.ImportNode ??= new Node_Import();
		model.ImportProgressNode ??= new Node_ImportProgress();
		model.ImportBrowserNode ??= new Node_ImportBrowser();
		model.SearchResultNode ??= new Node_SearchResult();
		model.KeywordsResultNode ??= new Node_KeywordsResult();
		model.InfoNode ??= new Node_Info();
		model.HdrNode ??= new Node_HDR();
		model.PanoramasNode ??= new Node_Panoramas();
		model.PortraitNode ??= new Node_Portrait();
		model.VideosNode ??= new Node_Videos();
		model.SelfiesNode ??= new Node_Selfies();
		model.LongExposureNode ??= new Node_LongExposure();
		model.ScreenshotsNode ??= new Node_Screenshots();
		model.InstagramNode ??= new Node_Instagram();
		model.RawNode ??= new Node_RAW();
		model.GoogleNode ??= new Node_Google();
		model.FlickrNode ??= new Node_Flickr();
		model.SmugMugNode ??= new Node_SmugMug();
		// An active place node is left as it is; only a missing one is reset.
		if (model.ActivePlaceNode == null)
			model.ResetPlaceNode();
	}

	private static TreeNodeBase Leaf(string name, CollectionType type, Node_Base node)
	{
		// A leaf holds its one node object as its content, with the given label and collection
		// type.
		return new TreeNodeBase(name, uTreeNodeKind.Element, type, new[] { node });
	}

	private static TreeNodeBase Section(string name, params TreeNodeBase[] children)
	{
		// Sections carry no collection type; their children do.
		var section = new TreeNodeBase(name, uTreeNodeKind.Section, CollectionType.None);
		section.Nodes.AddRange(children);
		return section;
	}
}
