/*
 * Result codes for basic operations: OK is zero and the other members name failures.
 */
namespace uCoreServices
{
    public enum BasicError
    {
        OK,
        SettingsFile_FailedCreateOrOpen,
        LibraryFile_FailedCreateOrOpen,
        PictureLocalImportFailed
    }
}
