/*
 * Minimal view of a picture file: its format, metadata, flattened keywords, full path and a
 * Location number.
 */
using uCoreServices.Enumerations;

namespace uCoreServices.Interfaces
{
    public interface IPictureFile
    {
        BinaryFormat PictureFormat { get; }
        GraphicProcessor.MetaData_GeneralItem MetaDataArray { get; }
        string FlatKeywords();
        string GetFullFileName();
        int Location { get; }
    }
}
