/*
 * Serializes with protobuf a decode record: pixel width and height, a Decoder, an Orientation
 * integer and a DecoderSource. Tags 1–5 fix the wire layout, so renumbering them breaks data that
 * is already stored.
 */
using ProtoBuf;

namespace GraphicProcessor;

[ProtoContract]
public sealed class DecodeProperties
{
    private int _height;

    private int _width;

    [ProtoMember(1)]
    public int ImageWidth
    {
        get => _width;
        set => _width = value;
    }

    [ProtoMember(2)]
    public int ImageHeight
    {
        get => _height;
        set => _height = value;
    }

    [ProtoMember(3)]
    public Decoder Decoder { get; set; }

    [ProtoMember(4)]
    public int Orientation { get; set; }

    [ProtoMember(5)]
    public DecoderSource Source { get; set; }
}
