/*
 * Stores the file's ObjID and the tagged flag in InputParam when constructed; Exec hands them, the
 * ID passed through PictureFile, to Executor.PictureFile_SetTag.
 */
using System;
using System.Collections.Generic;
using uStorage.Data;

namespace uStorage.Command
{
    [Serializable]
    public class PictureFile_SetTagged : BaseCommand
    {
        public PictureFile_SetTagged(PictureFile file, bool tagged)
            : base(null)
        {
            InputParam = new List<object> { file.ObjID, tagged };
        }

        internal override void Exec()
        {
            Executor.PictureFile_SetTag(PictureFile(InputParam[0]), (bool)InputParam[1]);
        }
    }
}
