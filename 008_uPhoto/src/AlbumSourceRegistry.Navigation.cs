using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.BusinessLogic;
using Calretec.Models;
using Calretec.UI.Controller;
using uCoreServices;
using uCoreServices.Interfaces;
using uCoreServices.TreeView;
using uPhoto.Controls;
using uStorage;
using uStorage.Data;
using uStorage.Data.Albums;
using static uStorage.DB;

// Navigation between the library's screens: a state (uState) names what is shown; the registry
// fills its thumbnails and the content frame shows its view.

sealed partial class AlbumSourceRegistry
{
	/// <summary>Makes state the current screen (DataContext.NavigateTo; OnStateChanged fills it).</summary>
	internal static void Navigate(uState state)
	{
		// A closed safe is shown only once its password opened it.
		if (state.SelectedObject is Safe safe && !safe.IsOpened() && !SafeCommands.OpenSafe(safe))
			return;
		if (state == DataContext.Instance.CurrentState)
		{
			// The same state again means its content is reloaded.
			Load(state);
			return;
		}
		DataContext.Instance.NavigateTo(state);
	}

	/// <summary>
	/// A node of the library tree was opened: the object it holds (a tree wrapper's Tag) becomes
	/// the screen. Returns that object.
	/// </summary>
	internal static object OpenNode(ITreeNode node)
	{
		object selected = node is TreeNodeBase tree ? tree.Tag : node;
		Navigate(new uState(selected, node));
		return selected;
	}

	/// <summary>Shows a computed list (search results) as the content of the current screen.</summary>
	internal static void Navigate(ThumbViewGL view, List<IThumbObject> items)
	{
		Fill(DataContext.Instance.CurrentState, items);
	}

	/// <summary>
	/// Raised after every navigation: the new state's content is loaded and its view shown in the
	/// content frame.
	/// </summary>
	internal static void OnStateChanged(uState newState, uState oldState)
	{
		Load(newState);
		ApplicationModel model = ApplicationModel.CurrentModel;
		if (model?.Frame != null)
			model.RunOnUiThread(() =>
			{
				// A drive opens in the memory card browser; another screen with no view of its own
				// shows its thumbnails in the grid.
				if (newState.View == null && newState.SelectedObject is Calretec.UI.DriveNode drive)
					newState.View = NavigationSubscriber.OpenDrive(drive);
				// The import node opens the import screen (one for the session).
				if (newState.View == null && newState.SelectedObject is Calretec.Models.Node_ImportBrowser)
					newState.View = ImportActions.importBrowser ??= new Calretec.WinUI.Dialogs.ImportBrowserView();
				newState.View ??= new ThumbViewGL(new Calretec.ViewModels.ThumbsViewModel(newState));
				model.Frame.Navigate(newState.View);
			});
		newState.NavigationCompleted?.Invoke();
		newState.NavigationTcs?.TrySetResult(true);
	}

	/// <summary>Fills the state's thumbnails with what its selected object holds.</summary>
	internal static void Load(uState state)
	{
		if (state?.SelectedObject == null || !DB.IsLoaded)
			return;
		Fill(state, Content(state.SelectedObject));
	}

	/// <summary>What a library object shows as thumbnails.</summary>
	internal static List<IThumbObject> Content(object selected)
	{
		using (new DBSessionRead(DBInstance))
		{
			if (AlbumLoaders.TryGetValue(selected.GetType(), out var loader))
				return loader.Loader().Cast<IThumbObject>().ToList();
			switch (selected)
			{
				case PictureFileParent parent:
					return DBInstance.Executor.Get_FilesOfParents(new[] { parent }).Cast<IThumbObject>().ToList();
				case VirtualFolderNode node:
					return DBInstance.Executor.VirtualFolder_GetContent(node, false);
				case Folder folder:
					return DBInstance.Executor.Folder_GetContentSorted(folder).Cast<IThumbObject>().ToList();
				case EventSet events:
					return DBInstance.Executor.EventSet_EventsWithOutProtected(events).Cast<IThumbObject>().ToList();
				case Node_Events:
					return DBInstance.Executor.EventSet_EventsWithOutProtected(DBInstance.Executor.EventsSet).Cast<IThumbObject>().ToList();
				case Node_Years:
					return DBInstance.Executor.Calendar_GetYears().Cast<IThumbObject>().ToList();
				case Node_Months:
					return DBInstance.Executor.Calendar_GetMonths().Cast<IThumbObject>().ToList();
				case CalendarMonthQueryAlbum month:
					return DBInstance.Executor.CalendarMonth_FilesWithOutProtected(month).Cast<IThumbObject>().ToList();
				case CalendarYearQueryAlbum year:
					return DBInstance.Executor.Calendar_GetMonths().Where(month => month.Year == year.Year).SelectMany(DBInstance.Executor.CalendarMonth_FilesWithOutProtected).Cast<IThumbObject>().ToList();
				case Node_Photos:
					return DBInstance.Executor.GetPictureFiles_NotDeleted().Cast<IThumbObject>().ToList();
				case Node_LastImport:
					// The photos of the events the imports added to the last import set.
					return DBInstance.Executor.Get_FilesOfParents(DBInstance.Executor.EventSet_EventsWithOutProtected(DBInstance.Executor.LastImport)).Cast<IThumbObject>().ToList();
				case Node_Trash:
					return DBInstance.Executor.GetDeletedItem().ToList();
				case SmartAlbum smart:
					return DBInstance.Executor.SmartAlbum_GetPictures(smart).Cast<IThumbObject>().ToList();
				case Node_Protected:
					return DBInstance.Executor.Safes.Where(safe => safe.IsVisible()).Cast<IThumbObject>().ToList();
				case Safe safe:
					return safe.IsOpened() ? DBInstance.Executor.Safe_GetSafedObjects(safe).OfType<IThumbObject>().ToList() : new List<IThumbObject>();
				case Node_KeywordsResult keywords:
					return keywords.Content ?? new List<IThumbObject>();
				case Node_DuplicatesResult duplicates:
					return duplicates.Photos ?? new List<IThumbObject>();
				case Node_Duplicates:
					// Every set of copies (InstanceExecutor.GetDuplicate), its files side by side.
					return DBInstance.Executor.GetDuplicate().SelectMany(d => d.PictureFiles).Cast<IThumbObject>().ToList();
				case Node_Faces:
					// The People screen: the named persons; a person opens the faces given to it.
					return DBInstance.Executor.Faces_GetPersons().Cast<IThumbObject>().ToList();
				case Person person:
					return DBInstance.Executor.Faces_PersonGetAllFaces(person).Cast<IThumbObject>().ToList();
				case HolidayAlbum holiday:
					return holiday.Items.OfType<IThumbObject>().ToList();
				case Node_SearchResult search:
					return search.Files?.Cast<IThumbObject>().ToList() ?? new List<IThumbObject>();
				case IEnumerable<IThumbObject> list:
					return list.ToList();
			}
		}
		return new List<IThumbObject>();
	}

	/// <summary>
	/// The state shows the items in the order and groups its filter chooses (ThumbnailOrder), each
	/// item a new thumbnail.
	/// </summary>
	private static void Fill(uState state, List<IThumbObject> items)
	{
		void Apply()
		{
			Show(state, ThumbnailOrder.Arrange(items, state.GetFilter(), Grouping(state)), item => ThumbInfo.CreateThumbInfoEmpty(item, true));
			state.Selection.Clear();
			Messages.Instance.Publish(new ThumbnailsViewRefreshWithThumbnails());
		}
		OnUiThread(Apply);
	}

	private static void OnUiThread(Action apply)
	{
		ApplicationModel model = ApplicationModel.CurrentModel;
		if (model != null && ApplicationModel.DispatcherQueue != null)
			model.RunOnUiThread(apply);
		else
			apply();
	}
}
