/*
 * Serves as the protobuf root of the legacy picture database. It holds files by id, parent links,
 * search indexes, thumbnails, memory-card files, a path-to-int map, face data, persons, all
 * objects by id, first paths and locations. Field numbers do not follow declaration order:
 * indexFavouritedPictureFiles is 20 and sits after 7. Since protobuf matches by number, source
 * order can change freely. The constructor runs on reading, so each collection initialized here is
 * non-null even when its field is absent.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Text.Json;
using uStorage.Legacy.uStorage1.Reading;

namespace uStorage.Legacy.uStorage1
{
    [ProtoContract]
    public class PictureFilesContainer
    {
        //files
        [ProtoMember(1)]
        public Dictionary<int, PictureFile> files = new();

        [ProtoMember(2)]
        public List<Link_PictureFile_To_Parent> linksPictureFiles = new();

        //OLD INDEXES used for Searching
        [ProtoMember(3)]
        public Dictionary<string, List<int>> index_KeyWordsToPictureFile = new();

        /// <summary>
        /// Keyed by exact DateTime, so only files with identical timestamps share a list.
        /// </summary>
        [ProtoMember(4)]
        public Dictionary<DateTime, List<int>> index_CreateDateToPictureFile = new();

        [ProtoMember(5)]
        public Dictionary<string, List<int>> index_DiscriptionToPhysicalObject = new();

        [ProtoMember(6)]
        public Dictionary<string, List<int>> index_CameraModelToPictureFile = new();

        [ProtoMember(7)]
        public List<int> indexTagedPictureFiles = new();

        [ProtoMember(20)]
        public List<int> indexFavouritedPictureFiles = new();

        //thumbnails
        [ProtoMember(8)]
        public Dictionary<int, Thumbnail> thumbnails = new();
        [ProtoMember(9)]
        public List<RemovableFile> photos_from_memorycards = new();

        //db constrains
        [ProtoMember(10)]
        public Dictionary<string, int> constr_FilePath = new();

        [ProtoMember(11)]
        public string FileSizePlaceholder;



        [ProtoMember(12)]
        public FaceDistancesContainer FaceDistances;



        [ProtoMember(13), LegacyReference]
        public List<FaceCluster> faceClusters = new();

        [ProtoMember(14), LegacyReference]
        public List<Face> faces = new();

        [ProtoMember(15), LegacyReference]
        public List<Person> persons = new();

        [ProtoMember(16)]
        public List<Link_Person_To_FaceCluster2> personsToClusters = new();

        [ProtoMember(17)]
        public List<Link_Face_To_Picture2> facestoFiles = new();

        /// <summary>
        /// Typed as DbBase, the common base of Person, Location, Safe and SafeSet here, so entries
        /// may be of any of those types.
        /// </summary>
        [ProtoMember(18), LegacyReference]
        public Dictionary<int, DbBase> allObjects = new();


        [ProtoMember(19), LegacyReference]
        public Dictionary<string, FirstPath> firstPathSet = new();

        [ProtoMember(21)]
        public Dictionary<int, Location> locations = new();

        [ProtoMember(22)]
        public Dictionary<int, HashSet<int>> indexLocationsFiles = new();
    }
}
