/*
 * A command stores a picture file id plus an old and a new keyword, and on Exec resolves the file
 * and has the Executor replace the old keyword with the new one.
 */
namespace uStorage.Command
{
    using System.Collections.Generic;
    using uStorage.Data;

    public class
        ReplaceKeywordsInPictureFile : BaseCommand
    {
        public ReplaceKeywordsInPictureFile(PictureFile target, string oldWord, string newWord) : base(null)
        {
            InputParam = new List<object>()
                         {
                             target.ObjID,
                             oldWord,
                             newWord,
                         };
        }

        internal
            override void Exec()
        {
            Executor.ReplaceKeyword(PictureFile(InputParam[0]), InputParam[1] as string, InputParam[2] as string);
        }
    }
}
