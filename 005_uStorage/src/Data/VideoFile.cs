/*
 * Picture file with serialized video metadata; the constructor creates empty metadata and also
 * runs on loading.
 */
using ProtoBuf;
using uCoreServices.Interfaces;

namespace uStorage.Data
{
    [ProtoContract]
    public sealed class VideoFile : PictureFile, IVideoFile
    {
        [ProtoMember(1)] public GraphicProcessor.MetaData_VideoItem MetaDataArrayVideo { get; internal set; }

        public VideoFile()
        {
            MetaDataArrayVideo = new GraphicProcessor.MetaData_VideoItem();
        }
    }
}
