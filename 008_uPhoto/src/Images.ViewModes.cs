using uCoreServices;
using uPhoto.Controls;
using uStorage.Data;
using Calretec.ViewModels;

internal abstract class ThumbsViewBase
{
	public GridSettings Host;
	public readonly ThumbsViewModel ViewModel;
	/// <summary>
	/// Returns whether the layout changed; each view mode arranges the thumbnails itself.
	/// </summary>
	public abstract bool UpdateLayout();

	public ThumbsViewBase(ThumbsViewModel vm)
	{
		this.ViewModel = vm;
	}
}
