using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Calretec.BusinessLogic;
using uCoreServices;
using uCoreServices.Interfaces;
using uCoreServices.Text;
using uPhoto.Controls;
using uStorage;
using uStorage.Data;
using static uStorage.DB;

// The order and the groups of a screen's thumbnails: the screen's filter (uState.GetFilter, which
// the Sort menu changes) chooses the sort and the grouping; the thumbnail grid lays out and draws
// the groups (GroupInfo) it is given.

sealed partial class AlbumSourceRegistry
{
	/// <summary>
	/// The grouping the state's filter chooses; with none chosen, the one its built-in album names
	/// (the by-days node groups by day).
	/// </summary>
	internal static GroupKind Grouping(uState state)
	{
		GroupKind group = state.GetFilter().Group;
		if (group == GroupKind.None && state.SelectedObject != null && AlbumLoaders.TryGetValue(state.SelectedObject.GetType(), out var loader))
			group = loader.Grouping;
		return group;
	}

	/// <summary>
	/// The sort or grouping of the state changed (the Sort menu): its thumbnails are put in the new
	/// order and groups; the thumbnails themselves (and the selection) stay.
	/// </summary>
	internal static void Rearrange(uState state)
	{
		if (state == null || state.Thumbs.Count == 0 || !DB.IsLoaded)
			return;
		OnUiThread(() =>
		{
			// Each object takes back its own thumbnail (an object shown twice, its two in turn).
			var shown = new Dictionary<IThumbObject, Queue<ThumbInfo>>();
			foreach (ThumbInfo thumb in state.Thumbs)
			{
				if (!shown.TryGetValue(thumb.DBObject, out Queue<ThumbInfo> thumbs))
					shown.Add(thumb.DBObject, thumbs = new Queue<ThumbInfo>());
				thumbs.Enqueue(thumb);
			}
			ThumbnailsSet set = ThumbnailOrder.Arrange(state.Thumbs.Select(t => t.DBObject).ToList(), state.GetFilter(), Grouping(state));
			if (Show(state, set, item => shown[item].Dequeue()))
				Messages.Instance.Publish(new ThumbnailsViewRefreshWithThumbnails());
		});
	}

	/// <summary>
	/// The state shows the arranged groups, its thumbnails in the groups' order; false when that is
	/// what it shows already.
	/// </summary>
	private static bool Show(uState state, ThumbnailsSet set, Func<IThumbObject, ThumbInfo> thumbOf)
	{
		var thumbs = new List<ThumbInfo>();
		foreach (GroupInfo group in set.Groups)
			foreach (IThumbObject item in set.Thumbnails[group])
			{
				ThumbInfo thumb = thumbOf(item);
				thumb.Index = thumbs.Count;
				thumbs.Add(thumb);
				group.Thumbnails.Add(thumb);
			}
		if (thumbs.SequenceEqual(state.Thumbs) && set.Groups.Select(g => g.SortingKey).SequenceEqual(state.Groups.Select(g => g.SortingKey)))
			return false;
		state.Groups.SetContent(set.Groups);
		state.Thumbs.SetContent(thumbs);
		return true;
	}
}

/// <summary>
/// Puts a screen's items in the order its filter's Sort and Ascending choose, and splits them into
/// groups by its grouping, the groups in their items' order or, when the filter sorts the groups
/// (GroupSort), by their key in the GroupAscending direction.
/// </summary>
internal static class ThumbnailOrder
{
	internal static ThumbnailsSet Arrange(List<IThumbObject> items, SortFilter filter, GroupKind grouping)
	{
		var groups = new Dictionary<IComparable, (GroupInfo Group, List<IThumbObject> Items)>();
		var keys = new List<IComparable>();
		foreach (IThumbObject item in Sort(items, filter))
		{
			(IComparable key, string name) = GroupOf(item, grouping);
			if (!groups.TryGetValue(key, out var group))
			{
				group = (new GroupInfo { Name = name, SortingKey = Convert.ToString(key, CultureInfo.InvariantCulture) }, new List<IThumbObject>());
				groups.Add(key, group);
				keys.Add(key);
			}
			group.Items.Add(item);
		}
		if (filter.GroupSort != SortKind.None)
			keys = (filter.GroupAscending ? keys.OrderBy(k => k) : keys.OrderByDescending(k => k)).ToList();
		return new ThumbnailsSet(keys.ToDictionary(k => groups[k].Group, k => groups[k].Items));
	}

	/// <summary>The items in the filter's order; with no sort, in the order given.</summary>
	internal static List<IThumbObject> Sort(List<IThumbObject> items, SortFilter filter)
	{
		List<IThumbObject> list = items.Where(x => x != null).ToList();
		bool ascending = filter.Ascending;
		switch (filter.Sort)
		{
			case SortKind.Title:
				return Order(list, x => x.GetName(), ascending, StringComparer.CurrentCultureIgnoreCase);
			case SortKind.Keywords:
				return Order(list, x => PictureFile.FromObject(x)?.FlatKeywords() ?? string.Empty, ascending, StringComparer.CurrentCultureIgnoreCase);
			case SortKind.Date:
				// Photos and faces by the time they were taken; other objects by their own date.
				if (list.All(x => x is ICalendarObject_2))
					return Order(list, x => x, ascending, new ThumbDateComparer());
				return Order(list, x => x.SortDate, ascending);
			case SortKind.Camera:
				return Order(list, x => PictureFile.FromObject(x)?.MetaDataArray.EXIF_CameraModel ?? string.Empty, ascending, StringComparer.CurrentCultureIgnoreCase);
			case SortKind.Ratings:
				return Order(list, x => PictureFile.FromObject(x)?.MetaDataArray.Rating ?? 0, ascending);
			case SortKind.FileSize:
				return Order(list, x => PictureFile.FromObject(x)?.MetaDataArray.Length ?? 0L, ascending);
			case SortKind.ImportDate:
				return Order(list, x => PictureFile.FromObject(x)?.AddedDate ?? x.SortDate, ascending);
			default:
				return list;
		}
	}

	private static List<IThumbObject> Order<TKey>(List<IThumbObject> items, Func<IThumbObject, TKey> key, bool ascending, IComparer<TKey> comparer = null)
	{
		return (ascending ? items.OrderBy(key, comparer) : items.OrderByDescending(key, comparer)).ToList();
	}

	/// <summary>
	/// The item's group key and the group's name. Kinds whose key the items don't hold (events,
	/// holidays, places, people, keywords, search results) give one group.
	/// </summary>
	private static (IComparable Key, string Name) GroupOf(IThumbObject item, GroupKind grouping)
	{
		PictureFile picture = PictureFile.FromObject(item);
		switch (grouping)
		{
			case GroupKind.Month:
				DateTime month = new DateTime(item.SortDate.Year, item.SortDate.Month, 1);
				return (month, TextFormatter.FormatDateRangeForCal(month, month.AddMonths(1).AddDays(-1)));
			case GroupKind.Date:
				return Day(item.SortDate.Date);
			case GroupKind.ImportDay:
				return Day((picture?.AddedDate ?? item.SortDate).Date);
			case GroupKind.Folder:
				string folder = picture != null ? DBInstance.Executor.Pic_FileFirstPathString(picture) : string.Empty;
				return (folder, folder);
			case GroupKind.Alphabet:
				string name = item.GetName() ?? string.Empty;
				string letter = name.Length > 0 ? name.Substring(0, 1).ToUpper(CultureInfo.CurrentCulture) : string.Empty;
				return (letter, letter);
			case GroupKind.Camera:
				string camera = picture?.MetaDataArray.EXIF_CameraModel ?? string.Empty;
				return (camera, camera);
			case GroupKind.Rating:
				int rating = picture?.MetaDataArray.Rating ?? 0;
				return (rating, rating.ToString(CultureInfo.CurrentCulture));
			default:
				return (string.Empty, string.Empty);
		}
	}

	private static (IComparable Key, string Name) Day(DateTime day)
	{
		return (day, TextFormatter.FormatDateRangeForCal(day, day));
	}
}

internal sealed partial class NavigationSubscriber
{
	/// <summary>
	/// A sort chosen in the View menu (its handlers change the screen's filter, then publish
	/// ThumbnailsViewOptionsRefresh) puts the shown screen's thumbnails in the new order.
	/// </summary>
	private static readonly IDisposable sortChanges = Messages.Instance.Observe<ThumbnailsViewOptionsRefresh>()
		.Subscribe(_ => AlbumSourceRegistry.Rearrange(DataContext.Instance.CurrentState));
}
