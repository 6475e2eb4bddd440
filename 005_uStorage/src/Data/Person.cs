/*
 * Stored person that groups face ids, keeps the faces the user rejected, and picks a cover face
 * and a large cover file. Both constructors create the two id sets, so code can add to them
 * without null checks.
 */
using GraphicProcessor;
using ProtoBuf;
using System;
using System.Collections.Generic;

using System.IO;
using uCoreServices;
using uCoreServices.Enumerations;
using uCoreServices.Interfaces;

namespace uStorage.Data
{
    [ProtoContract]
    public sealed class Person : DbBase, IThumbObject, IFavoritedObject
    {
        [ProtoMember(1)]
        public string Name { get; set; }
        [ProtoMember(2)]
        public int CoverFaceId { get; internal set; }
        [ProtoMember(3)]
        public HashSet<int> RejectedFaces;
        [ProtoMember(4)]
        public FaceType FaceType { get; set; }
        [ProtoMember(5)]
        public bool Favorite { get; set; }
        [ProtoMember(6)]
        public int LargeCoverFileId { get; set; }
        [ProtoMember(7)]
        public bool UserCover { get; set; }
        [ProtoMember(8)]
        public HashSet<int> Faces { get; set; }
        [ProtoMember(9)]
        public FaceState State { get; set; }
        public string GetDescription() => Name;
        public bool Unnamed => string.IsNullOrEmpty(Name);
        public SpecialEffect GetEffectType() => SpecialEffect.Person;
        public string GetName() => Name;
        /// <summary>
        /// protobuf-net calls this on load because the contract does not skip constructors. Empty
        /// sets are not written, so without this an empty set would come back null.
        /// </summary>
        internal Person()
        {
            if (RejectedFaces == null)
            {
                RejectedFaces = new HashSet<int>();
            }
            if (Faces == null)
            {
                Faces = new HashSet<int>();
            }
        }
        /// <summary>
        /// Starts a person from one unassigned face; for example, a face with ObjID 42 and PersonId
        /// 0 gives Faces {42} and CoverFaceId 42. It does not write PersonId back to the face.
        /// </summary>
        public Person(Face face)
        {
            if (face.PersonId != 0)
            {
                throw new InvalidOperationException("Face for cover must have 0 as personId for Person constructor");
            }
            if (RejectedFaces == null)
            {
                RejectedFaces = new HashSet<int>();
            }
            if (Faces == null)
            {
                Faces = new HashSet<int>();
            }
            Faces.Add(face.ObjID);
            CoverFaceId = face.ObjID;
        }

        /// <summary>
        /// The thumbnail is named by object id inside ThumbnailsEngine.PathPerson.
        /// </summary>
        public string ThumbnailUrl => Path.Combine(ThumbnailsEngine.PathPerson, $"{ObjID}.jpg");
        public DateTime SortDate => DateTime.MinValue;
    }
}
