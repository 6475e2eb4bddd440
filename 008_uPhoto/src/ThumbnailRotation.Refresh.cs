using Calretec.BusinessLogic;
using uCoreServices;
using uCoreServices.Interfaces;

// The refreshes ShellActions.Action_HideRemoveObjects runs after items went to the trash.
internal static partial class ThumbnailRotation
{
	/// <summary>What the shown screen holds has changed (items left it).</summary>
	internal static void SelectionContentsChanged()
	{
		Messages.Instance.Publish(new ContextContentChanged(DataContext.Instance.CurrentState));
	}

	/// <summary>Loads the shown object's thumbnails again.</summary>
	internal static void RefreshPictureGUI2(object selected, IThumbObject focused)
	{
		RefreshThumbnails(null, selected);
	}
}
