namespace uCoreServices.BusinessLogic
{
    /// <summary>
    /// The thumbnail work the library hands to the business logic (002's DBToBusinessLogic).
    /// </summary>
    public partial interface IDBToBusinessLogic
    {
        void SquareThumbSized(uStorage.InstanceExecutor executor, uStorage.Data.PictureFile picture, int thumbnailSize, bool optimizeForFaces, out bool result, out System.IO.MemoryStream stream);

        void PersonThumb(uStorage.InstanceExecutor executor, uStorage.ViewModel.FaceViewModel face);
    }
}
