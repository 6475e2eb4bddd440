/*
 * Holds a nested EventDelegateCache with one shared Instance and static delegate slots. The slots
 * supply events and pictures, read an event's date, start and end, filter Safe and DbBase items,
 * order albums and flatten thumb-object lists.
 */
using System;
using System.Collections.Generic;
using uCoreServices;
using uCoreServices.Interfaces;
using uCoreServices.TreeView;
using uPhoto;
using uStorage;
using uStorage.Data;
using uStorage.Data.Albums;

internal sealed class EventQueries
{
  [Serializable]
  private sealed class EventDelegateCache
  {
    /// <summary>
    /// There is one shared Instance for the whole process.
    /// </summary>
    public static readonly EventQueries.EventDelegateCache Instance = new EventQueries.EventDelegateCache();
    public static Func<IEnumerable<Event>> eventsProvider;
    public static Func<Event, DateTime> eventDate;
    public static Func<IEnumerable<PictureFile>> picturesProvider;
    public static Func<Safe, bool> safeFilter;
    public static Func<Event, DateTime> eventStart;
    public static Func<Event, DateTime> eventEnd;
    public static Predicate<DbBase> dbPredicate;
    public static Func<AlbumBase, int> albumOrder;
    public static Func<List<IThumbObject>, IEnumerable<IThumbObject>> thumbObjectFlatten;
  }
}
