namespace GraphicProcessor.Metadata
{
    /// <summary>
    /// EXIF tags that Metadata names by name; each value is the tag's id.
    /// </summary>
    public enum ExifTag
    {
        ImageWidth = 0x0100,
        ImageLength = 0x0101,
        CustomRendered = 0xA401,
    }
}
