/*
 * Holds a video's metadata as protobuf fields 1 to 15: audio and video stream properties,
 * duration, frame rate, keywords, capture time, frame size, length and description. The contract
 * does not skip the constructor, so IPTC_Keywords starts empty and stays non-null after reading
 * data with no field 10.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace uStorage.Legacy.uStorage1
{
    [ProtoContract]
    public class MetaData_VideoItem
    {
        [ProtoMember(1)]
        public int AudioBitrate;

        [ProtoMember(2)]
        public string AudioChannels;

        [ProtoMember(3)]
        public string AudioFormat;

        [ProtoMember(4)]
        public string AudioSamples;

        [ProtoMember(5)]
        public TimeSpan Duration;

        [ProtoMember(6)]
        public int VideoBitrate;

        [ProtoMember(7)]
        public string VideoColorModel;

        [ProtoMember(8)]
        public string VideoFormat;

        [ProtoMember(9)]
        public double VideoFPS;

        [ProtoMember(10)]
        public List<string> IPTC_Keywords = new();

        [ProtoMember(11)]
        public DateTime EXIF_TimeDigitized;

        [ProtoMember(12)]
        public int Width;

        [ProtoMember(13)]
        public int Height;

        [ProtoMember(14)]
        public long Length;

        [ProtoMember(15)]
        public string Description;
    }
}
