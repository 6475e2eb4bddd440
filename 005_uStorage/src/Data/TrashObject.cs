/*
 * Record for a deleted item that stores the deleted object's id and a Parent id. It answers name,
 * description and effect type by loading that object through Executor and casting it to
 * DbPhysical. Its thumbnail path comes from the deleted id, so an id of 42 gives 42.jpg in the
 * generic thumbnails folder.
 */
using System;
using ProtoBuf;
using uCoreServices;
using uCoreServices.Enumerations;
using uCoreServices.Interfaces;

namespace uStorage.Data
{
    [ProtoContract(SkipConstructor = true)]
    public sealed class TrashObject : DbBase, IThumbObject
    {
        /// <summary>
        /// Not serialized, so it must be set after loading before the getter methods run.
        /// </summary>
        [ProtoIgnore]
        public uStorage.InstanceExecutor Executor;
        [ProtoMember(1)] public int Parent;
        [ProtoMember(2)] public int DeletedObjectID;

        public string ThumbnailUrl { get { return System.IO.Path.Combine(ThumbnailsEngine.PathGeneric, $"{DeletedObjectID}.jpg"); } } 

        public DateTime SortDate { get { return CreatedOn; } }

        public string GetName()
        {
            DbBase obj = Executor.ObjectNullable(DeletedObjectID);
            // Only GetName tolerates a missing object, returning an empty string; the other
            // getters use Obj and cast directly.
            if (obj == null) return string.Empty;
            return ((DbPhysical) obj).GetName();
        }

        public string GetDescription()
        {
            return ((DbPhysical)Executor.Obj(DeletedObjectID)).GetDescription();
        }

        public SpecialEffect GetEffectType()
        {
            return ((DbPhysical)Executor.Obj(DeletedObjectID)).GetEffectType();
        }
    }
}
