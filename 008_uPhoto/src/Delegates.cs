/*
 * Named delegate types for fetch, factory and notify callbacks. Of the twenty-five, eighteen
 * return lists or sequences, four return single objects or a dictionary, and two return nothing.
 */
using System.Collections.Generic;
using System.IO;
using uCoreServices.Interfaces;
using uStorage;
using uStorage.Data;
using uStorage.Query;
using uStorage.ViewModel;

/// <summary>
/// HolidayAlbum is written with its full namespace because uStorage.Data.Albums is not imported
/// here.
/// </summary>
internal delegate List<uStorage.Data.Albums.HolidayAlbum> HolidayAlbumsGetter();

internal delegate DbBase DbBaseFactory(int id);

internal delegate List<Person> PersonListSelector(Person person);

internal delegate IEnumerable<IThumbObject> ThumbObjectsProvider();

/// <summary>
/// Returns a dictionary keyed by FirstPath, so key matching follows FirstPath's own equality.
/// </summary>
internal delegate Dictionary<FirstPath, List<PictureFile>> FirstPathGrouper(List<FirstPath> firstPaths);

internal delegate IEnumerable<Folder> SubFolderSelector(Folder folder);

internal delegate IEnumerable<uStorage.Data.Albums.AlbumBase> FolderAlbumsProvider(Folder folder);

internal delegate List<IThumbObject> ThumbObjectsLoader(string path);

internal delegate InfoPanel2ViewModel InfoPanelFromThumbsFactory(IEnumerable<IThumbObject> thumbs);

internal delegate List<FaceViewModel> FaceViewModelsProvider();

internal delegate List<PictureFile> PictureFileLoader(PictureFileParent parent);

/// <summary>
/// The source is typed object, so the compiler checks nothing about what is passed in.
/// </summary>
internal delegate Stream StreamFactory(object source);

internal delegate void PersonPhotoHandler(PersonPhotoInfo info);

internal delegate List<Duplicate> DuplicatesProvider();

internal delegate IEnumerable<Album> AlbumsProvider();

internal delegate List<PictureFile> SmartAlbumPictureLoader(SmartAlbum album);

internal delegate List<PictureFile> PictureFilesProvider();

internal delegate IEnumerable<Event> EventSetEventsSelector(EventSet eventSet);

internal delegate List<PictureFile> CalendarMonthPictureLoader(uStorage.Data.Albums.CalendarMonthQueryAlbum album);

internal delegate List<Person> PersonSearcher(string name);

internal delegate IEnumerable<IThumbObject> FolderThumbsProvider(VirtualFolderNode node, bool recursive);

/// <summary>
/// Has the same shape as System.Action but is a distinct type, so an Action variable cannot be
/// assigned to it without wrapping.
/// </summary>
internal delegate void VoidAction();

/// <summary>
/// When a call through this delegate omits force, C# supplies the false declared here, not any
/// default on the target method.
/// </summary>
internal delegate List<FaceViewModel> FaceViewModelsByPerson(Person person, bool force = false);

internal delegate IEnumerable<DbPhysical> SafePhysicalItemsProvider(Safe safe);

/// <summary>
/// Omitted width and height become 0 from this declaration; what 0 means is decided by the target
/// method.
/// </summary>
internal delegate InfoPanel2ViewModel InfoPanelFromThumbFactory(IThumbObject thumb, int width = 0, int height = 0);
