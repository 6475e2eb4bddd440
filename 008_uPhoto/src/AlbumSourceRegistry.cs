/*
 * Maps each album node type to a function that loads its pictures, or its web album list, along
 * with how the result is grouped. Every loader is a lambda that reads the executor property only
 * when it is invoked, so no loader keeps a library captured at start-up. The static constructor
 * fills both tables before any member is used, and it subscribes to data context state changes.
 */
using System;
using System.Collections.Generic;
using Calretec.Models;
using uCoreServices;
using uStorage.Data;

sealed partial class AlbumSourceRegistry
{
	/// <summary>
	/// Keyed by node type. Only the days view groups by date; every other entry uses no grouping.
	/// </summary>
	internal static readonly Dictionary<Type, (Func<List<PictureFile>> Loader, GroupKind Grouping)> AlbumLoaders;

	/// <summary>
	/// The node types listed here also appear in AlbumLoaders, so such a node can be looked up in
	/// both tables.
	/// </summary>
	internal static readonly Dictionary<Type, (Func<List<WebAlbum>> Loader, GroupKind Grouping)> WebAlbumLoaders;

	/// <summary>
	/// The executor of the library open now: each loader reads it when it runs, so the loaders
	/// follow a library opened, cleared or restored later.
	/// </summary>
	private static uStorage.InstanceExecutor executor => uStorage.DB.DBInstance.Executor;

	static AlbumSourceRegistry()
	{
		AlbumLoaders = new Dictionary<Type, (Func<List<PictureFile>> Loader, GroupKind Grouping)>
		{
			{ typeof(Node_HDR), (() => executor.Builtin_HDR(), GroupKind.None) },
			{ typeof(Node_Panoramas), (() => executor.Builtin_Panoramas(), GroupKind.None) },
			{ typeof(Node_Portrait), (() => executor.Builtin_Portrait(), GroupKind.None) },
			{ typeof(Node_Videos), (() => executor.Builtin_Videos(), GroupKind.None) },
			{ typeof(Node_Selfies), (() => executor.Builtin_Selfies(), GroupKind.None) },
			{ typeof(Node_LongExposure), (() => executor.Builtin_LongExposure(), GroupKind.None) },
			{ typeof(Node_Screenshots), (() => executor.Builtin_Screenshots(), GroupKind.None) },
			{ typeof(Node_Instagram), (() => executor.Builtin_Instagram(), GroupKind.None) },
			{ typeof(Node_RAW), (() => executor.Builtin_RAW(), GroupKind.None) },
			{ typeof(Node_Photos_ByDays), (() => executor.GetPictureFiles_NotDeleted(), GroupKind.Date) },
			{ typeof(Node_Last12), (() => executor.GetContentOfLast12MonthsAlbum(), GroupKind.None) },
			{ typeof(Node_Tagged), (() => executor.GetContentOfTaggedAlbum(), GroupKind.None) },
			{ typeof(Node_Favorites), (() => executor.GetContentOfFavouritesAlbum(), GroupKind.None) },
			{ typeof(Node_Flickr), (() => executor.GetContentOfFavouritesAlbum(), GroupKind.None) },
			{ typeof(Node_Google), (() => executor.GetContentOfFavouritesAlbum(), GroupKind.None) },
			{ typeof(Node_SmugMug), (() => executor.GetContentOfFavouritesAlbum(), GroupKind.None) }
		};

		WebAlbumLoaders = new Dictionary<Type, (Func<List<WebAlbum>> Loader, GroupKind Grouping)>
		{
			{ typeof(Node_Flickr), (() => executor.Flickr_GetAlbums(), GroupKind.None) },
			{ typeof(Node_Google), (() => executor.Google_GetAlbums(), GroupKind.None) },
			{ typeof(Node_SmugMug), (() => executor.Smugmug_GetAlbums(), GroupKind.None) }
		};

		// This subscription happens once, because a static constructor runs only once per type.
		// The handler is never removed here.
		DataContext.Instance.StateChangedEvent += OnStateChanged;
	}
}
