using ProtoBuf.Meta;
using ProtoBuf.Serializers;
using uStorage;
using uStorage.Data;
using uStorage.Data.Albums;

namespace uStorage
{
    // BE CAREFUL: protobuf optimize byte-data-size.
    // NEVER reuse fieldNumbers (e.g if field is deleted)

    [ProtoBuf.ProtoModel]
    [ProtoBuf.ProtoSerializable(typeof(Instance))]
    internal partial class StorageTypeModel : TypeModel
    {
        /// <summary>
        /// Protected so that the static Instance is the only model object.
        /// </summary>
        protected StorageTypeModel()
        {
        }

        public static StorageTypeModel Instance { get; } = new StorageTypeModel();

        // GetSerializer<T>() => SerializerCache.Get<ProtoBufGeneratedServices, T>() and the
        // ProtoBufGeneratedServices it names are written by protobuf-net's generator for this [ProtoModel] type.
    }
}
