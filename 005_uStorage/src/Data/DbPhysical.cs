/*
 * Abstract base for stored items that carry a name, description, protected flag and built-in flag,
 * all serialized with protobuf-net. Pictures, albums and folders are written as subtypes of it. It
 * builds each item's thumbnail path from its object id and orders items by name. Subclasses supply
 * their special effect type.
 */
#nullable disable
using System;
using System.IO;
using ProtoBuf;
using uCoreServices;
using uCoreServices.Enumerations;
using uCoreServices.Interfaces;
using uStorage.Data.Albums;

namespace uStorage.Data
{
    /// <summary>
    /// SkipConstructor means field initializers do not run on deserialization, so a field absent
    /// from the stream can stay null; tags 200–202 mark which subtype was written.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    [ProtoInclude(200, typeof(PictureFile))]
    [ProtoInclude(201, typeof(AlbumBase))]
    [ProtoInclude(202, typeof(Folder))]
    public abstract class DbPhysical : DbBase, IThumbObject, IComparable
    {
        [ProtoMember(1)] internal string description = string.Empty;
        [ProtoMember(2)] internal string name = string.Empty;
        [ProtoMember(3)] internal bool isProtected = false;
        [ProtoMember(4)] internal bool builtIn = false;

        public DbPhysical() { }

        /// <summary>
        /// The thumbnail file is the object id plus ".jpg" under the generic thumbnails folder,
        /// e.g. id 42 gives PathGeneric/42.jpg.
        /// </summary>
        public string ThumbnailUrl => Path.Combine(uCoreServices.ThumbnailsEngine.PathGeneric, $"{ObjID}.jpg");

        public DbBase SetName(string nameObj)
        {
            // A null name is stored as empty.
            name = nameObj ?? string.Empty;
            return this;
        }

        /// <summary>
        /// Non-DbPhysical arguments, including null, throw; otherwise ordering is a
        /// culture-sensitive comparison of names.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (!(obj is DbPhysical))
                throw new ArgumentException("Argument is not DbPhysical");
            return string.Compare(Name, (obj as DbPhysical).Name);
        }

        internal string Description => description;

        public string GetDescription() => Description;

        public string Name { get => name; internal set => name = value ?? string.Empty; }
        public bool IsProtected { get => isProtected; internal set => isProtected = value; }
        public bool BuiltIn => builtIn;

        public virtual DateTime SortDate => this.CreatedOn;

        public virtual string GetName()
        {
            return name;
        }

        public abstract SpecialEffect GetEffectType();
    }
}
