/*
 * Sets a folder's cover to a picture's objID. The references are kept in private fields instead of
 * InputParam, and Execute runs the command without any executor.
 */
using uStorage.Data;

namespace uStorage.Command
{
    public class Folder_SetCover : BaseCommand
    {
        Folder _target;
        PictureFile _cover;

        public Folder_SetCover(Folder target, PictureFile cover) : base(null)
        {
            _target = target;
            _cover = cover;
        }

        internal override void Exec()
        {
            _target.thambPicturyFile = _cover.objID;
        }

        public void Execute()
        {
            Exec();

        }
    }
}
