/*
 * Serializable tree node with a name, kind and collection type, child nodes in Nodes and attached
 * Node_Base items in Items. The constructor that takes items links each item back through its
 * TreeNode field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace uCoreServices.TreeView;

[Serializable]
public class TreeNodeBase : ITreeNode, ITreeNodeItemsCount, ITreeNodeDescriptor
{
	public string Name;
	public uTreeNodeKind NodeKind;
	public CollectionType CollectionType;
	public int Padding;
	public List<ITreeNode> Nodes = [];
	public bool Visible = true;
	/// <summary>
	/// Items is not serialized; the ?. in GetObject returns null if the list is null.
	/// </summary>
	[NonSerialized]
	public List<Node_Base> Items = [];
	public bool Customizable { get; set; }
	public Node_Base SelectedIndex { get; set; }

	protected TreeNodeBase()
	{
	}

	public TreeNodeBase(string name, uTreeNodeKind kind, CollectionType collectionType)
	{
		NodeKind = kind;
		this.CollectionType = collectionType;
		Name = name;
	}

	public TreeNodeBase(string name, uTreeNodeKind kind, CollectionType collectionType, Node_Base[] items, int padding = 0)
	{
		NodeKind = kind;
		this.CollectionType = collectionType;
		Name = name;
		Items = [.. items];
		Padding = padding;

		Items.ForEach(x => x.TreeNode = this);
	}

	public string GetName()
	{
		return Name;
	}

	public uTreeNodeKind GetNodeKind()
	{
		return NodeKind;
	}

	public CollectionType GetCollectionType()
	{
		return CollectionType;
	}

	public virtual List<ITreeNode> GetNodes()
	{
		return Nodes;
	}

	public Node_Base GetObject()
	{
		// Returns the first item, or null when Items is empty; Tag returns the same value.
		return Items?.FirstOrDefault();
	}

	public Node_Base Tag => GetObject();
}
