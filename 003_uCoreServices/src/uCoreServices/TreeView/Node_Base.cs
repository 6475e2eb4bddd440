/*
 * Abstract base for items placed in a TreeNodeBase, holding a back-reference, click handler, UI
 * object, filter and name.
 */
using System;

namespace uCoreServices.TreeView;

public abstract class Node_Base
{
	public TreeNodeBase TreeNode;

	private EventHandler _onClick;

	private object _uiElement;

	public SortFilter Filter;

	public string Name = string.Empty;

	protected Node_Base()
	{
	}

	public EventHandler OnClick
	{
		get
		{
			return _onClick;
		}
		set
		{
			_onClick = value;
		}
	}

	public object UIElement
	{
		get
		{
			return _uiElement;
		}
		set
		{
			_uiElement = value;
		}
	}
}
