/*
 * Holds two picture files together as a single pair object.
 */
using uStorage.Data;

namespace Calretec.BusinessLogic
{
    public class PicturesCouple
    {
        public PictureFile File1;
        public PictureFile File2;
    }
}
