/*
 * Pairs a Person with a FaceCluster, both fields carrying LegacyReference, unlike the integer
 * picture id in Link_Face_To_Picture2.
 */
using ProtoBuf;
using uStorage.Legacy.uStorage1.Reading;

namespace uStorage.Legacy.uStorage1;

[ProtoContract(SkipConstructor = true)]
public class Link_Person_To_FaceCluster2
{
    [ProtoMember(1), LegacyReference]
    public Person Person;

    [ProtoMember(2), LegacyReference]
    public FaceCluster FaceCluster;

    public Link_Person_To_FaceCluster2() { }
}
