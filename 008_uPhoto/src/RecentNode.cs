/*
 * Recent node fixed to the Tags type, shown with a looked-up string.
 */
using uCoreServices;

#nullable enable

internal sealed class RecentNode : RecentNodeHolder
{
    internal RecentNode()
    {
        base.NodeType = RecentNodeType.Tags;
    }

    public override string ToString() => StringLookup.Get(1614617874);
}
