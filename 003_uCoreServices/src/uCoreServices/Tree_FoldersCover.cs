/*
 * Cover size for folders in the tree, where None is zero.
 */
namespace uCoreServices
{
    public enum Tree_FoldersCover
    {
        None = 0,
        Small,
        Large
    }
}
