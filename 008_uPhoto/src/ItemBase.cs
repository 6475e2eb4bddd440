/*
 * Abstract base for list items that carry a tag and can be merged with another item or cloned.
 */
using System;
using System.Windows.Forms;

internal abstract class ItemBase
{
	private readonly int kind;

	private Type itemType;

	public abstract object GetTag();

	public abstract void SetTag(object obj);

	public abstract ItemBase Merge(ItemBase obj);

	public abstract ItemBase Clone();

	protected ItemBase(int i)
	{
		kind = i;
	}
}
