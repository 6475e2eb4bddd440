/*
 * Collects the general metadata of one picture: keywords, capture time, orientation, size, byte
 * length, description, rating and caption. It also holds nested EXIF, GPS, face, IPTC and decoder
 * records. The constructor runs on reading, so the keyword and face lists are never null, even
 * when their fields are absent. The nested records stay null until assigned.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace uStorage.Legacy.uStorage1
{
    [ProtoContract]
    public class MetaData_GeneralItem
    {
        [ProtoMember(1)]
        public List<string> IPTC_Keywords = new();

        [ProtoMember(2)]
        public DateTime EXIF_TimeDigitized;

        [ProtoMember(3)]
        public int EXIF_Orientation;

        [ProtoMember(4)]
        public string EXIF_CameraModel;

        [ProtoMember(5)]
        public int Width;

        [ProtoMember(6)]
        public int Height;

        /// <summary>
        /// Declared long, so it holds values beyond the int range used by Width and Height.
        /// </summary>
        [ProtoMember(7)]
        public long Length;

        [ProtoMember(8)]
        public string Description;

        [ProtoMember(9)]
        public int Rating;

        [ProtoMember(10)]
        public bool Panorama;

        [ProtoMember(11)]
        public MetaData_EXIF EXIF;

        [ProtoMember(12)]
        public MetaData_GPS GPS;

        [ProtoMember(13)]
        public List<MetaData_Face> Faces = new();

        [ProtoMember(14)]
        public string Caption;

        [ProtoMember(15)]
        public bool NoCaptureDate;

        [ProtoMember(16)]
        public MetaData_IPTC IPTC;

        [ProtoMember(17)]
        public DecodeProperties Decoder;
    }
}
