/*
 * Stored condition for a live album, holding a single path.
 */
using GraphicProcessor;
using ProtoBuf;

namespace uStorage.Data
{
    [ProtoContract(SkipConstructor = true)]
    public sealed class LiveAlbumCondition
    {
        [ProtoMember(1)]
        public string Path;
    }
}
