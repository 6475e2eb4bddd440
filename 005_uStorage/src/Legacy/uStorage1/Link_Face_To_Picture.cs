/*
 * Declares a Link subtype whose protobuf reads skip its empty constructor.
 */
using ProtoBuf;

namespace uStorage.Legacy.uStorage1
{
    [ProtoContract(SkipConstructor = true)]
    public class Link_Face_To_Picture : Link
    {
        public Link_Face_To_Picture() { }
    }
}
