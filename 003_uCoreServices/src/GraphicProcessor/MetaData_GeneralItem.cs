/*
 * Protobuf record that gathers per-image metadata. It holds keywords, digitized time, orientation,
 * camera model, dimensions, file length, description, rating, panorama flag, caption and
 * no-capture-date flag. It also nests EXIF, GPS, face, IPTC and decode blocks. Id and MediumPath
 * have no tag and are not stored.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace GraphicProcessor;

[ProtoContract]
public sealed class MetaData_GeneralItem
{
    [ProtoMember(1)]
    public List<string> IPTC_Keywords;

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
    public List<MetaData_Face> Faces;

    [ProtoMember(14)]
    public string Caption;

    [ProtoMember(15)]
    public bool NoCaptureDate;

    [ProtoMember(16)]
    public MetaData_IPTC IPTC;

    [ProtoMember(17)]
    public DecodeProperties Decoder;

    /// <summary>
    /// Not stored: the file FaceChips.ExtractFromFrame cuts the chips from, and the id it writes
    /// the person thumbnail under.
    /// </summary>
    public uCoreServices.FAL.FileInfoExt MediumPath;

    public int Id;

    /// <summary>
    /// protobuf-net runs this constructor before it reads, so the keyword and face lists, the
    /// strings and the EXIF block are non-null by default. GPS, IPTC and Decoder stay null when
    /// they are unset and need null checks.
    /// </summary>
    public MetaData_GeneralItem()
    {
        IPTC_Keywords = new List<string>();
        EXIF_CameraModel = string.Empty;
        Description = string.Empty;
        Caption = string.Empty;
        EXIF = new MetaData_EXIF
        {
            CameraMake = string.Empty, LensModel = string.Empty, SoftwareUsed = string.Empty
        };
        Faces = new List<MetaData_Face>();
    }
}
