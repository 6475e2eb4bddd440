/*
 * Two commands save picture file ids and a value in InputParam and apply them through the Executor
 * when Exec runs: one sets a file's creation time, the other sets or clears the tag on a list of
 * files.
 */
using System;

namespace uStorage.Command
{
    using System.Collections.Generic;

    using uStorage.Data;

    public class
        PictureFile_SetCreationTime : BaseCommand
    {
        public PictureFile_SetCreationTime(PictureFile file, DateTime time) : base(null)
        {
            InputParam = new List<object>()
                         {
                             file.ObjID,
                             time,
                         };
        }

        internal
            override void Exec()
        {
            Executor.PictureFile_SetCreationTime(PictureFile(InputParam[0]), (DateTime)InputParam[1]);
        }
    }

    public class
        PictureFile_SetTaggedMultiple : BaseCommand
    {
        public PictureFile_SetTaggedMultiple(List<PictureFile> files, bool tagged) : base(null)
        {
            InputParam = new List<object>()
                         {
                             Convert_ObjectsToId(files),
                             tagged,
                         };
        }

        internal
            override void Exec()
        {
            foreach (var file in Convert_IdToPictureFile(InputParam[0] as List<int>))
            {
                // The tag is set per file, but light types are refreshed only once, after all
                // files are done.
                Executor.PictureFile_SetTag(file, (bool)InputParam[1]);
            }

            Executor.Cache_RefreshLightTypes();
        }
    }
}
