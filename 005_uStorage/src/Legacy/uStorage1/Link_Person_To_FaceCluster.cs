/*
 * Marks a Link subtype for protobuf, which skips its empty constructor when reading.
 */
using ProtoBuf;

namespace uStorage.Legacy.uStorage1
{
    [ProtoContract(SkipConstructor = true)]
    public class Link_Person_To_FaceCluster : Link
    {
        public Link_Person_To_FaceCluster() { }
    }
}
