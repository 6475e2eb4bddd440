/*
 * A recent-node holder of type RecentlyAdded that displays the fixed text "Recently added".
 */
using uCoreServices;

internal sealed class RecentFolderNode : RecentNodeHolder
{
    public override string ToString()
    {
        return "Recently added";
    }

    internal RecentFolderNode()
    {
        this.NodeType = RecentNodeType.RecentlyAdded;
    }
}
