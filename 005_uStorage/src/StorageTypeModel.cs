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

        /// <summary>
        /// The attributes keep constructors, methods, fields, nested types and properties of T from
        /// being trimmed away, since the generated serializers reach them.
        /// </summary>
        protected sealed override ISerializer<T> GetSerializer<
            [global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMembers(
                global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicConstructors |
                global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicConstructors |
                global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicMethods |
                global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicMethods |
                global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
                global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
                global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes |
                global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes |
                global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
                global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties
                )]
            T>()
            => SerializerCache.Get<ProtoBufGeneratedServices, T>();
    }
}
