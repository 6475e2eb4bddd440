/*
 * Kinds of remote transfer operation, with explicit values 0 to 5 so stored numbers stay stable.
 */
using uStorage.Data;

namespace Calretec.BusinessLogic.FlickrAPI
{
    public enum OperationType : int
    {
        AddToFlickr = 0,
        RemoveFromFlickr = 1,
        ReplaceOnFlickr = 2,
        RemoveFromAlbum = 3,
        DownloadAndAddToAlbum = 4,
        DownloadAndReplaceInAlbum = 5
    } // OperationType
}
