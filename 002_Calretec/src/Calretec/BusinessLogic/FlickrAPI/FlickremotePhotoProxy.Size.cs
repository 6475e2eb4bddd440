namespace Calretec.BusinessLogic.FlickrAPI
{
    public partial class FlickRemotePhotoProxy
    {
        /// <summary>
        /// The photo info carries no file size.
        /// </summary>
        public long Size => 0;
    }
}
