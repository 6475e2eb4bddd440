using System.Collections.Generic;
using uStorage.Data;

namespace uStorage.Command
{
    /// <summary>
    /// The video counterpart of PictureFile_CreateNew: builds a VideoFile record for the file and
    /// returns it through returnValue.
    /// </summary>
    public class VideoFile_CreateNew : CommandWithReturnValue<PictureFile>
    {
        public VideoFile_CreateNew(uCoreServices.FAL.FileInfoExt fileInfo) : base(null)
        {
            InputParam = new List<object>()
                         {
                             fileInfo,
                         };
        }

        internal override void Exec()
        {
            var file = Executor.Fabric.ConstructVideoFile().Init(InputParam[0] as uCoreServices.FAL.FileInfoExt);

            returnValue = file;
        }
    }
}
