/*
 * Video file metadata serialized with protobuf-net and marked for .NET serialization. It covers
 * audio and video stream details plus size, timestamp, keywords and description.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;
using uCoreServices.Logger;

namespace GraphicProcessor
{
    [ProtoContract]
    [Serializable]
    public class MetaData_VideoItem
    {
        /// <summary>
        /// Keywords and Description start non-null on every newly constructed instance.
        /// </summary>
        public MetaData_VideoItem()
        {
            IPTC_Keywords = new List<string>();
            Description = string.Empty;
        }
        /// <summary>
        /// The ProtoMember numbers set the field layout on the wire, so renumbering or reusing one
        /// breaks reading data already stored.
        /// </summary>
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
        #region EXIF / IPTC
        [ProtoMember(10)]
        public List<String> IPTC_Keywords;
        [ProtoMember(11)]
        public DateTime EXIF_TimeDigitized;
        [ProtoMember(12)]
        public Int32 Width;
        [ProtoMember(13)]
        public Int32 Height;
        [ProtoMember(14)]
        public Int64 Length;
        [ProtoMember(15)]
        public String Description;
        #endregion
    }
}
