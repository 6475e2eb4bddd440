/*
 * Creates library objects and registers them with the executor's library. Each construct method
 * makes a new object, gives it a fresh ID from the executor, and clears any thumbnail already
 * stored under that ID. Init also stamps the creation time and adds the object to the general
 * object dictionary, except for picture files. InitNoAdd only assigns the ID. The face, person and
 * location constructors use it and then place the object in the picture-file container themselves.
 * This class keeps no state of its own beyond the executor reference.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using uCoreServices;
using uStorage.Data;
using uStorage.Data.Albums;

namespace uStorage
{
    public class Fabric
    {
        private readonly InstanceExecutor _executor;

        internal Fabric(InstanceExecutor executor)
        {
            _executor = executor;
        }

        /// <summary>
        /// Dictionary.Add throws if the generated ID is already a key, so this path relies on
        /// GenerateObjID never repeating an ID.
        /// </summary>
        public DbBase Init(DbBase obj)
        {
            obj.objID = _executor.GenerateObjID();
            obj.CreatedOn = DateTime.Now;
            if (!(obj is PictureFile)) //pictures files are in separate dictionary to prevent UI from rebuilding load it all
                _executor.Library.listAllObjects.Add(obj.ObjID, obj);
            // Runs after registration, so a thumbnail file found under the new ID is removed
            // before anything can show it for this object.
            EnsureThumbnail(obj.ObjID);
            return obj;
        }

        private static void EnsureThumbnail(int objID)
        {
            // Failures while checking or deleting are logged and swallowed, so object creation
            // goes on even when thumbnail storage fails.
            try
            {
                if (ThumbnailsEngine.ThumbnailExists(objID))
                    ThumbnailsEngine.DeleteThumbnail(objID); // just in case
            }
            catch (Exception basicE)
            {
                uCoreServices.Logger.Logger.Instance.Log(
                    $"Deleting existing thumbnail on obj generation error\n{basicE.ToString()}");
            }
        }

        /// <summary>
        /// Unlike Init, this sets no CreatedOn and adds the object to no collection, so the caller
        /// must store it.
        /// </summary>
        public DbBase InitNoAdd(DbBase obj)
        {
            obj.objID = _executor.GenerateObjID();
            EnsureThumbnail(obj.ObjID);
            return obj;
        }

        public EventSet ConstructEventSet() => Init(new Data.EventSet()) as Data.EventSet;
        public EventSet_LastImport ConstructEventSet_LastImport() => Init(new Data.EventSet_LastImport()) as Data.EventSet_LastImport;
        public Trash ConstructTrash() => Init(new Data.Trash()) as Trash;
        public Safe ConstructSafe() => Init(new Data.Safe()) as Safe;
        public SafeSet ConstructSafeSet() => Init(new Data.SafeSet()) as SafeSet;
        public TrashObject ConstructTrashObject() => Init(new TrashObject()) as TrashObject;
        public Album ConstructAlbum() => Init(new Album()) as Album;
        public LiveAlbum ConstructLiveAlbum() => Init(new LiveAlbum()) as LiveAlbum;

        public Last12MonthsQueryAlbum ConstructLast12MonthsQueryAlbum() =>
            Init(new Last12MonthsQueryAlbum()) as Last12MonthsQueryAlbum;

        public CalendarYearQueryAlbum ConstructCalendarYearQueryAlbum() =>
            Init(new CalendarYearQueryAlbum()) as CalendarYearQueryAlbum;

        public CalendarMonthQueryAlbum ConstructCalendarMonthQueryAlbum() =>
            Init(new CalendarMonthQueryAlbum()) as CalendarMonthQueryAlbum;

        public Event ConstructEvent() => Init(new Event()) as Event;
        public SmartAlbum ConstructSmartAlbum() => Init(new SmartAlbum()) as SmartAlbum;
        /// <summary>
        /// Folder.Init(name) runs after the generic Init, so the folder already has its ID and is
        /// registered by the time it is named.
        /// </summary>
        public Folder ConstructFolder(string name) => ((Folder)Init(new Data.Folder())).Init(name);
        public TaggedQueryAlbum ConstructTaggedQueryAlbum() => Init(new TaggedQueryAlbum()) as TaggedQueryAlbum;

        public FavoritesQueryAlbum ConstructFavoritesAlbum() =>
            Init(new FavoritesQueryAlbum()) as FavoritesQueryAlbum;

        /// <summary>
        /// The name is set before Init, so the album is already named when it is added to the
        /// object dictionary.
        /// </summary>
        public FlickrAlbum ConstructFlickrAlbum(string name) =>
            Init(new FlickrAlbum().SetName(name)) as FlickrAlbum;

        public GoogleAlbum ConstructGoogleAlbum(string name) =>
            Init(new GoogleAlbum().SetName(name)) as GoogleAlbum;

        public SmugMugAlbum ConstructSmugMugAlbum(string name) =>
            Init(new SmugMugAlbum().SetName(name)) as SmugMugAlbum;


        internal SmugMugAlbumsSet ConstructSmugMugAlbumsSet(string name) =>
            Init(new SmugMugAlbumsSet().SetName(name)) as SmugMugAlbumsSet;

        public FlickrAlbumsSet ConstructFlickrAlbumsSet(string name) =>
            Init(new FlickrAlbumsSet().SetName(name)) as FlickrAlbumsSet;

        public GoogleAlbumsSet ConstructGoogleAlbumsSet(string name) =>
            Init(new GoogleAlbumsSet().SetName(name)) as GoogleAlbumsSet;

        /// <summary>
        /// Init skips the object dictionary for PictureFile, so this call alone does not store the
        /// file anywhere.
        /// </summary>
        public PictureFile ConstructPictureFile() => Init(new PictureFile()) as PictureFile;
        public VideoFile ConstructVideoFile() => Init(new VideoFile()) as VideoFile;

        internal Face ConstructFace()
        {
            var face = InitNoAdd(new Face()) as Face;
            // If the ID is already present, TryAdd leaves the faces collection unchanged instead
            // of throwing.
            _executor.Library.PictureFiles.faces.TryAdd(face!.objID, face!);
            return face;
        }

        internal Person ConstructPerson(int coverFace, string name)
        {
            // This check runs before InitNoAdd, so a missing cover face throws without using up an
            // object ID.
            if (!_executor.Library.PictureFiles.faces.TryGetValue(coverFace, out Face face))
                throw new InvalidOperationException("Face for cover does not exist in DB");
            var person = InitNoAdd(new Person(face)) as Person;
            person.Name = name;
            // Points the cover face back at the new person by ID and then registers the person.
            // Add throws if that ID is already in persons.
            _executor.Library.PictureFiles.faces[coverFace].PersonId = person.objID;
            _executor.Library.PictureFiles.persons.Add(person.objID, person);
            return person;
        }

        public Location ConstructLocation()
        {
            var loc = InitNoAdd(new Location()) as Location;
            // Both maps are updated inside the shared container lock. Code taking the same lock
            // therefore sees the location and its empty file-ID set added together.
            lock (PictureFilesContainer._syncRoot)
            {
                _executor.Library.PictureFiles.locations.Add(loc.objID, loc);
                _executor.Library.PictureFiles.index_LocationsFiles.Add(loc.objID,
                    new HashSet<int>());
            }

            return loc;
        }
    }
}
