using uStorage.Data;

namespace Calretec.BusinessLogic.FlickrAPI
{
    /// <summary>
    /// Операция передаче файла во Flickr
    /// </summary>
    public class Operation
    {
        public OperationType Operator;

        public PictureFile PictureFile;

        /// <summary>
        /// This is the remote side of the operation, and PictureFile is the local side.
        /// </summary>
        public IRemotePhoto FlickrPhoto;
    }
}
