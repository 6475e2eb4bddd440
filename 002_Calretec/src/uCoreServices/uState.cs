/*
 * Holds the navigation state of one screen: the tree node, view, view model and flags, plus the
 * thumb, group and selection collections it shows. Between Attach and Unattach, changes to thumbs
 * or selection are published as messages naming this state. GetFilter picks the sort and group
 * settings for the selected object. For some object kinds the settings are kept on the object or
 * in library settings; for others they are built fresh on every call.
 */
using System;
using System.Collections.Specialized;
using System.Threading.Tasks;
using uCoreServices.TreeView;
using uPhoto.Controls;
using Calretec.WinUI;
using Calretec.Models;
using uStorage.Data;
using uStorage.Data.Albums;
using static uStorage.DB;

namespace uCoreServices
{
  public class uState
  {
    public ITreeNode TreeNode;
    public Microsoft.UI.Xaml.Controls.UserControl View;
    public object ViewModel;
    public bool PreserveViewshift;
    public bool ReturnToCurrentView;
    public int ScrollToYear;
    public Action NavigationCompleted;
    public bool DontKeepPreviousScreen;
    public bool ContentOutdated;

    /// <summary>
    /// These are readonly and exposed only through getters, so the handlers added in Attach stay
    /// bound to the same collections; only their contents change.
    /// </summary>
    private readonly ObservableCollectionEx<ThumbInfo> fThumbs = new ObservableCollectionEx<ThumbInfo>();
    private readonly ObservableCollectionEx<GroupInfo> fGroups = new ObservableCollectionEx<GroupInfo>();
    private readonly ObservableCollectionEx<ThumbInfo> fSelection = new ObservableCollectionEx<ThumbInfo>();

    public uState(object selectedObject)
    {
      SelectedObject = selectedObject;
    }

    public uState(object selectedObject, ITreeNode treenode)
    {
      SelectedObject = selectedObject;
      TreeNode = treenode;
    }

    public TaskCompletionSource<bool> NavigationTcs { get; set; }

    public object SelectedObject { get; set; }

    public ObservableCollectionEx<ThumbInfo> Thumbs { get { return fThumbs; } }

    public ObservableCollectionEx<GroupInfo> Groups { get { return fGroups; } }

    public ObservableCollectionEx<ThumbInfo> Selection { get { return fSelection; } }

    /// <summary>
    /// Call Attach and Unattach in pairs. Each Attach adds another subscription, so calling Attach
    /// twice publishes every change message twice.
    /// </summary>
    public void Attach()
    {
      Thumbs.CollectionChanged += OnThumbsChanged;
      Groups.CollectionChanged += OnGroupsChanged;
      Selection.CollectionChanged += OnSelectionChanged;
    }

    public void Unattach()
    {
      Thumbs.CollectionChanged -= OnThumbsChanged;
      Groups.CollectionChanged -= OnGroupsChanged;
      Selection.CollectionChanged -= OnSelectionChanged;
    }

    /// <summary>
    /// Each CollectionChanged event on Selection publishes one ContextSelectionChanged message
    /// naming this state.
    /// </summary>
    private void OnSelectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      Calretec.BusinessLogic.Messages.Instance.Publish(new Calretec.BusinessLogic.ContextSelectionChanged(this));
    }

    private void OnGroupsChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
    }

    /// <summary>
    /// Each CollectionChanged event on Thumbs publishes one ContextContentChanged message naming
    /// this state.
    /// </summary>
    private void OnThumbsChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      Calretec.BusinessLogic.Messages.Instance.Publish(new Calretec.BusinessLogic.ContextContentChanged(this));
    }

    public SortFilter GetFilter()
    {
      return GetFilter(SelectedObject);
    }

    /// <summary>
    /// Type checks run in order, and the first match wins. A null selection yields
    /// SortFilter.Empty.
    /// </summary>
    public static SortFilter GetFilter(object selectedObject)
    {
      if (selectedObject == null)
        return SortFilter.Empty;

      // The album's filter is created once, with a Date sort, and stored on the album. Later calls
      // return that same instance, so edits made by callers persist.
      if (selectedObject is AlbumBase album)
      {
        if (album.Filter == null)
          album.Filter = new SortFilter { Sort = SortKind.Date };
        return album.Filter;
      }

      // This branch and the other fixed-kind branches build a new filter on each call, so any
      // changes made to the result are not kept.
      if (selectedObject is Node_SearchResult)
        return new SortFilter { Sort = SortKind.Date, Ascending = true, Group = GroupKind.SearchResults };

      if (selectedObject is Node_Months || selectedObject is CalendarYearQueryAlbum)
        return new SortFilter { Sort = SortKind.Date, Ascending = true, Group = GroupKind.Month, GroupAscending = false, GroupSort = SortKind.Date };

      if (selectedObject is Node_Years)
        return new SortFilter { Sort = SortKind.Date, Ascending = false, Group = GroupKind.None };

      if (selectedObject is Node_Virtual virtualNode)
      {
        if (virtualNode.Filter == null)
          virtualNode.Filter = new SortFilter { Sort = SortKind.Date };
        return virtualNode.Filter;
      }

      if (selectedObject is Node_Faces faces)
      {
        if (faces.Filter == null)
          faces.Filter = new SortFilter { Sort = SortKind.Title, People = true, Ascending = true, Group = GroupKind.Alphabet, PeopleSort = PeopleSort.Count };
        return faces.Filter;
      }

      if (selectedObject is Node_Faces_Unnamed)
        return new SortFilter { Sort = SortKind.Title, People = true, Ascending = true, PeopleSort = PeopleSort.FirstName };

      if (selectedObject is Node_Photos_ByHolidays)
        return new SortFilter { Sort = SortKind.Date, People = false, Ascending = true, Group = GroupKind.Holidays, GroupAscending = false, GroupSort = SortKind.Date };

      if (selectedObject is Node_LastImport)
        return new SortFilter { Sort = SortKind.ImportDate, People = false, Ascending = false, Group = GroupKind.ImportDay, GroupAscending = false, GroupSort = SortKind.None };

      // The fallback filter is keyed by the runtime type's full name. The first call stores a
      // default Date filter in the library's FilterSettings, and later calls return the stored
      // one, so all objects of one type share a single filter.
      var filter = new SortFilter { Sort = SortKind.Date };
      var key = selectedObject.GetType().FullName;
      var settings = DBInstance.Executor.Library.FilterSettings;
      if (settings.ContainsKey(key))
        filter = settings[key];
      else
        settings.Add(key, filter);

      // This runs after the lookup, so Group on the shared stored filter is reset to Folder on
      // every call for a FirstPath.
      if (selectedObject is FirstPath)
        filter.Group = GroupKind.Folder;

      return filter;
    }
  }
}
