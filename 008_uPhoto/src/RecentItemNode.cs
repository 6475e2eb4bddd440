/*
 * Recent-list node of type History_file whose display text comes from StringLookup.
 */
using uCoreServices;

internal sealed class RecentItemNode : RecentNodeHolder
{
	internal RecentItemNode()
	{
		base.NodeType = RecentNodeType.History_file;
	}

	public override string ToString()
	{
		return StringLookup.Get(1614617899);
	}
}
