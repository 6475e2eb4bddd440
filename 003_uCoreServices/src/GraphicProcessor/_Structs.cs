/*
 * Enumerations for decoder, decode source and face tagging; none sets explicit numbers, so each
 * member's value is its zero-based declaration position.
 */
namespace GraphicProcessor;

public enum DecoderSource
{
    Unknown,
    Preview,
    Frame,
    Thumbnail,
    Pixels,
}

public enum Decoder
{
    Unknown,
    Wic,
    LibRaw,
    Heic,
    Automatic,
}
#region Tagging
public enum FaceOrigin
{
    None,
    XmpMwg,
    XmpMP,
    SphereFace,
    Manual,
    Pixels,
}

public enum FaceType
{
    Human,
    Pet,
    Dnn_512,
    Manual,
    Unnamed,
}

public enum FaceState
{
    Default,
    Hidden,
    Confirmed,
}
#endregion Tagging
