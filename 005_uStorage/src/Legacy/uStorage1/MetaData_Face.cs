/*
 * Describes one face in a picture: origin, a box given by X, Y, W and H floats, name, state, a
 * face object id, type, an iOSFaceId and a manual-add flag, as protobuf fields 1 to 11.
 */
using GraphicProcessor;
using ProtoBuf;

namespace uStorage.Legacy.uStorage1
{
    [ProtoContract]
    public class MetaData_Face
    {
        [ProtoMember(1)] public FaceOrigin Origin { get; set; }
        [ProtoMember(2)] public float X { get; set; }
        [ProtoMember(3)] public float Y { get; set; }
        [ProtoMember(4)] public float W { get; set; }
        [ProtoMember(5)] public float H { get; set; }
        [ProtoMember(6)] public string Name { get; set; }
        [ProtoMember(7)] public FaceState State { get; set; }
        [ProtoMember(8)] public int FaceObjectId { get; set; } // retired: FacePointId
        [ProtoMember(9)] public FaceType FaceType { get; set; }
        /// <summary>
        /// A public field rather than a property like its neighbors; protobuf-net reads and writes
        /// it under number 10 all the same.
        /// </summary>
        [ProtoMember(10)] public int iOSFaceId;


        [ProtoMember(11)] public bool ManuallyAdded { get; set; }
    }
}
