/*
 * Serializable file-format tag with None at zero, so inserting a member renumbers every later one
 * wherever values are stored.
 */
using System;

namespace uCoreServices.Enumerations
{
    [Serializable]
    public enum BinaryFormat
    {
        None = 0,
        Gif,
        Png,
        Bmp,
        Jpeg,
        Pdf,
        Zip,
        Rar,
        Raw,
        Heic,
        Video,
        Affinity,
        Tiff,
        Other,
        Dicom,
        HeifGroup,
        Mov,
        Mp4,
        Image,
        djvu,
    }
}
