/*
 * Holds a photo library's persisted state as a protobuf contract: the general object dictionary,
 * links, picture-file container, pending tasks, web accounts and per-key sort/filter settings. The
 * task queue is not serialized directly. It is written as an array through
 * DataQueueForSerialization and rebuilt from that array on load. Init prepares a fresh library. It
 * replaces the links and picture-file container, asks the executor's Fabric to create the built-in
 * query albums, sets and root folder, then records the schema age and empties the remaining
 * collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using uCoreServices;
using uCoreServices.Logger;
using uPhoto;
using uStorage.Data;
using static uPhoto.TR;
using PictureFile = uStorage.Data.PictureFile;

namespace uStorage
{
    [ProtoContract]
    public class Instance
    {
        [ProtoMember(1)] internal Dictionary<int, DbBase> listAllObjects = new();
        [ProtoMember(2)] internal byte[] Thumbnails;

        [ProtoMember(3)] internal List<Link> links = new();
        [ProtoMember(5)] public int SchemaAge;

        [ProtoMember(9)] internal int objIDGenerator;

        /// <summary>
        /// Excluded from serialization; member 10 carries its contents instead.
        /// </summary>
        [ProtoIgnore] internal Queue<DBTask> tasks = new();


        [ProtoMember(10)]
        public DBTask[] DataQueueForSerialization
        {
            get
            {
                // A null queue is written as an empty array.
                if (tasks == null)
                    return Array.Empty<DBTask>();
                else
                    return tasks.ToArray();
            }
            set
            {
                // A missing array on load still produces an empty queue, so tasks is never left
                // null by this setter.
                if (value != null)
                    tasks = new Queue<DBTask>(value);
                else
                    tasks = new();
            }
        }

        [ProtoMember(11)] internal DBTask task_current;

        [ProtoMember(12)] internal List<WebAccount> web_accounts = new();
        [ProtoMember(13)] internal WebAccountGoogle gmail_account = new();

        [ProtoMember(14)] public Dictionary<string, SortFilter> FilterSettings = new();

        /// <summary>
        /// These return live views over the dictionaries' values, not snapshots.
        /// </summary>
        internal IEnumerable<DbBase> elements => listAllObjects.Values;
        internal IEnumerable<PictureFile> Files => PictureFiles.files.Values;


        [ProtoMember(15)] internal PictureFilesContainer PictureFiles;

        public void Init(InstanceExecutor executor)
        {
            // None of the construct calls below add links, so after Init the root-folder link is
            // the only entry.
            links = new List<Link>();
            PictureFiles = new PictureFilesContainer();
            //foundation for query albums
            executor.Fabric.ConstructLast12MonthsQueryAlbum();
            executor.Fabric.ConstructTaggedQueryAlbum();
            executor.Fabric.ConstructFavoritesAlbum();
            executor.Fabric.ConstructTrash();
            executor.Fabric.ConstructEventSet();

            executor.Fabric.ConstructSafeSet();
            executor.Fabric.ConstructEventSet_LastImport();
            executor.Fabric.ConstructFlickrAlbumsSet(Tree.Flickr);
            executor.Fabric.ConstructGoogleAlbumsSet(Tree.Google);
            executor.Fabric.ConstructSmugMugAlbumsSet(Tree.SmugMug);
            //constructing a folder to hold all my data
            var rootFolder = executor.Fabric.ConstructFolder(Tree.My_albums);
            // The root folder is linked with a null parent folder.
            links.Add(new Link_FolderA_Inside_FolderB(rootFolder, null));

            SchemaAge = InstanceExecutor.GetSchemaAge();

            // Filter settings, thumbnails, tasks and web accounts are replaced with empty values,
            // so anything set before Init is discarded.
            FilterSettings = new Dictionary<string, SortFilter>();
            Thumbnails = Array.Empty<byte>();
            tasks = new Queue<DBTask>();

            web_accounts = new List<WebAccount>();
        }
    }
}
