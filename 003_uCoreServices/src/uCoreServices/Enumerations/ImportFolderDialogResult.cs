/*
 * Choice returned by the import-folder dialog, where Cancel is zero.
 */
namespace uCoreServices.Enumerations
{
    public enum ImportFolderDialogResult
    {
        Cancel, // 0
        Event, // 1
        FlatList, // 2
        NoOrganization // 3
    }
}
