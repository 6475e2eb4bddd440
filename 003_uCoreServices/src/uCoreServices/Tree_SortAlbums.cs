/*
 * Album order in the tree: Default at zero, then oldest, newest or recently changed.
 */
namespace uCoreServices
{
    public enum Tree_SortAlbums
    {
        Default = 0,
        Oldest,
        Newest,
        RecentChanged
    }
}
