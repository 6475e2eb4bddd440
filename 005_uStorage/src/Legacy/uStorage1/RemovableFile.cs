/*
 * Records a file seen on removable media: the volume serial as both a uint and a string, name,
 * size, last write time and the id of its picture file.
 */
using ProtoBuf;
using System;

namespace uStorage.Legacy.uStorage1
{
    [ProtoContract]
    public class RemovableFile
    {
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
}
