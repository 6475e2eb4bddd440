/*
 * Holds an image's decode details as protobuf fields 1 to 5: pixel width and height, the Decoder
 * used, orientation and the decoder source.
 */
using GraphicProcessor;
using ProtoBuf;

namespace uStorage.Legacy.uStorage1
{
    [ProtoContract]
    public class DecodeProperties
    {
        [ProtoMember(1)] public int ImageWidth { get; set; }
        [ProtoMember(2)] public int ImageHeight { get; set; }
        [ProtoMember(3)] public Decoder Decoder { get; set; }
        [ProtoMember(4)] public int Orientation { get; set; }
        [ProtoMember(5)] public DecoderSource Source { get; set; }
    }
}
