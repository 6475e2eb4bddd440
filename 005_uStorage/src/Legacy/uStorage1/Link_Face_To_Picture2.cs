/*
 * Links a Face, stored with the LegacyReference attribute, to a picture identified only by an
 * integer.
 */
using ProtoBuf;
using uStorage.Legacy.uStorage1.Reading;

namespace uStorage.Legacy.uStorage1;

[ProtoContract(SkipConstructor = true)]
public class Link_Face_To_Picture2
{
    [ProtoMember(1), LegacyReference]
    public Face? Face;

    [ProtoMember(2)]
    public int Picture;

    public Link_Face_To_Picture2() { }
}
