/*
 * Root of the stored object hierarchy. protobuf-net writes each subtype listed in the ProtoInclude
 * attributes with its tag, so it can rebuild the right class on load. Every object carries the id,
 * creation time and thumbnail length kept here.
 */
using GraphicProcessor;
using ProtoBuf;
using System;
using uCoreServices;

namespace uStorage.Data
{
    /// <summary>
    /// Subtype tags 98-107 must stay fixed and apart from member numbers 1-3, or stored records
    /// read back as the wrong type.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    [ProtoInclude(98, typeof(DbPhysical))]
    [ProtoInclude(99, typeof(EventSet))]
    [ProtoInclude(100, typeof(Face))]
    [ProtoInclude(101, typeof(Location))]
    [ProtoInclude(102, typeof(Person))]
    [ProtoInclude(103, typeof(Safe))]
    [ProtoInclude(104, typeof(SafeSet))]
    [ProtoInclude(105, typeof(Trash))]
    [ProtoInclude(106, typeof(FirstPath))]
    [ProtoInclude(107, typeof(TrashObject))]
    public class DbBase
    {
        [ProtoMember(1)]
        internal int objID = 0;
        [ProtoMember(2)]
        internal DateTime CreatedOn;
        [ProtoMember(3)]
        public long ThumbnailLength;
        internal DbBase()
        {
        }
        /// <summary>
        /// Virtual so subtypes can supply the id another way; the default returns objID, which is 0
        /// until assigned.
        /// </summary>
        public virtual int ObjID { get { return objID; } }
    }
}
