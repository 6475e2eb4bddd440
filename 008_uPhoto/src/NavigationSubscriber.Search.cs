using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Calretec.BusinessLogic;
using Calretec.Models;
using uCoreServices;
using uCoreServices.Interfaces;
using uCoreServices.Logger;
using uStorage;
using uStorage.Data;
using static uStorage.DB;

// The navigation bar's search box (it publishes SearchTextUpdated and SearchTextSubmitted,
// Interaction.cs) joined to the library's search (InstanceExecutor.Search, Search_QueryAsync).

internal sealed partial class NavigationSubscriber
{
	/// <summary>A submitted text is searched and the results become the search node's screen.</summary>
	private static readonly IDisposable searchRequests = Messages.Instance.Observe<SearchTextSubmitted>()
		.Subscribe(message => ActionHandlers.ShowSearchResults(message.Text));

	/// <summary>
	/// What is typed brings the names the library suggests (albums and events, folders, people,
	/// holidays, places) under the box; choosing one submits it as the search text.
	/// </summary>
	private static readonly IDisposable searchSuggestions = Messages.Instance.Observe<SearchTextUpdated>()
		.Subscribe(message => ShowSuggestions(message.Text));

	private static void ShowSuggestions(string text)
	{
		if (string.IsNullOrWhiteSpace(text) || !DB.IsLoaded)
			return;
		DBInstance.Executor.Search_QueryAsync(text, CancellationToken.None).ContinueWith(task =>
		{
			if (task.IsFaulted)
			{
				Logger.Append(task.Exception.ToString());
				return;
			}
			ApplicationModel model = ApplicationModel.CurrentModel;
			List<string> names = task.Result.Select(x => x.Name).Distinct().ToList();
			// An answer to text typed over since is dropped.
			model?.RunOnUiThread(() =>
			{
				if (model.Navigation.SearchBox.Text == text)
					model.Navigation.SearchBox.ItemsSource = names;
			});
		}, System.Threading.Tasks.TaskScheduler.Default);
	}
}

internal static partial class ActionHandlers
{
	/// <summary>
	/// The library's search for text (InstanceExecutor.Search) shown as the search node's screen,
	/// as Action_FindRelatedEventsAlbums shows the events and albums it finds.
	/// </summary>
	internal static void ShowSearchResults(string text)
	{
		if (string.IsNullOrWhiteSpace(text) || !DB.IsLoaded)
			return;
		List<IThumbObject> list;
		try
		{
			using (new DBSessionRead(DBInstance))
				list = DBInstance.Executor.Search(text);
		}
		catch (Exception ex)
		{
			Logger.Append(ex.ToString());
			return;
		}
		Node_SearchResult node = ActionHandlers.GetApplicationModel().SearchResultNode;
		node.Value = text;
		node.Count = list.Count;
		node.Files = list.OfType<PictureFile>().ToList();
		node.PreviousObject = DataContext.Instance.CurrentState.SelectedObject != null && !(DataContext.Instance.CurrentState.SelectedObject is Node_Virtual) ? DataContext.Instance.CurrentState.SelectedObject : node.PreviousObject;
		ThumbnailRotation.Action_FolderSelected((object) node, (object) null);
		DialogClosures.Action_TreeAfterSelection((object) node, (uState) null);
		DataContext.Instance.CurrentState.SelectedObject = (object) node;
		AlbumSourceRegistry.Navigate(ApplicationModel.CurrentModel.GetThumbnailsView(), list);
		Messages.Instance.Publish<ThumbnailsViewRefresh>(new ThumbnailsViewRefresh());
		Messages.Instance.Publish<WindowFocus>(new WindowFocus());
	}
}
