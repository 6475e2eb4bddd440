/*
 * Protobuf record of camera settings and identifiers: make, lens, aperture, flash, focal length,
 * shutter speed, ISO, software and a custom-rendered flag. Tags 1–9 fix the layout.
 */
using ProtoBuf;

namespace GraphicProcessor;

[ProtoContract]
public sealed class MetaData_EXIF
{
    [ProtoMember(1)]
    public int CustomRendered;

    [ProtoMember(2)]
    public string CameraMake;

    [ProtoMember(3)]
    public string LensModel;

    [ProtoMember(4)]
    public decimal Aperture;

    [ProtoMember(5)]
    public int Flash;

    [ProtoMember(6)]
    public decimal FocalLength;

    [ProtoMember(7)]
    public decimal ShutterSpeed;

    [ProtoMember(8)]
    public int ISO;

    [ProtoMember(9)]
    public string SoftwareUsed;
}
