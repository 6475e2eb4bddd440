using uCoreServices;
using uPhoto.Controls;
using uStorage.Data;
using Calretec.ViewModels;

internal abstract class ThumbsViewBase
{
	public GridSettings Host;
	public readonly ThumbsViewModel ViewModel;
	/// <summary>
	/// Returns whether the layout changed; a view mode that arranges the thumbnails itself
	/// overrides it, the others leave the layout unchanged.
	/// </summary>
	public virtual bool UpdateLayout() => false;

	public ThumbsViewBase(ThumbsViewModel vm)
	{
		this.ViewModel = vm;
	}
}
