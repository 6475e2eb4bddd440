/*
 * Exposes the video metadata of a file.
 */
using GraphicProcessor;

namespace uCoreServices.Interfaces
{
    public interface IVideoFile
    {
        MetaData_VideoItem MetaDataArrayVideo { get; }
    }
}
