/*
 * Represents a person record with a name, a cover face id, a set of rejected face ids, a face type
 * and flags, and is itself marked LegacyReference. With SkipConstructor set, the RejectedFaces
 * initializer does not run on reading, so the set stays null when the stored data lacks field 3.
 */
using GraphicProcessor;
using ProtoBuf;
using System.Collections.Generic;
using uStorage.Legacy.uStorage1.Reading;

namespace uStorage.Legacy.uStorage1
{
    [ProtoContract(SkipConstructor = true)]
    [LegacyReference]
    public class Person : DbBase
    {
        [ProtoMember(1)] public string Name { get; set; }
        [ProtoMember(2)] public int CoverFaceId { get; set; }
        [ProtoMember(3)] public HashSet<int> RejectedFaces = new();

        [ProtoMember(4)] public FaceType FaceType { get; set; }
        [ProtoMember(5)] public bool Favorite { get; set; }
        [ProtoMember(6)] public int LargeCoverFileId { get; set; } //deprecated - unused
        [ProtoMember(7)] public bool UserCover { get; set; }
    }
}
