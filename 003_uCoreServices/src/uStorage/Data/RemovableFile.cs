/*
 * A protobuf-net contract for a file record. The ProtoMember numbers, not the field names or
 * order, define the wire format, so they must stay fixed.
 */
using ProtoBuf;
using System;

namespace uStorage.Data;

[ProtoContract]
public sealed class RemovableFile
{
    [Obsolete("This member is not used anymore. Use VolumeSerialString instead")]
    [ProtoMember(1)]
    public uint VolumeSerial;
    [ProtoMember(2)]
    public string Name;
    [ProtoMember(3)]
    public long Size;
    [ProtoMember(4)]
    public DateTime LastWriteTime;
    [ProtoMember(5)]
    public int PictureFileId;
    [ProtoMember(6)]
    public string VolumeSerialString;
}
