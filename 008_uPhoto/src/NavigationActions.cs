/// <summary>
/// Steps the slideshow backward or forward. Each method casts the view of
/// DataContext.Instance.CurrentState to SlideshowImageView and returns without moving when that
/// view is null or of another type.
/// </summary>
internal sealed class NavigationActions
{
	internal static void Navigate_Backward()
	{
		var viewScene = uCoreServices.DataContext.Instance.CurrentState.View as SlideshowImageView;
		if (viewScene == null)
		{
			return;
		}

		viewScene.MoveToPosition(uPhoto.Controls.MoveToPosition.Backward, false);
	}

	internal static void Navigate_Forward()
	{
		var viewScene = uCoreServices.DataContext.Instance.CurrentState.View as SlideshowImageView;
		if (viewScene == null)
		{
			return;
		}

		viewScene.MoveToPosition(uPhoto.Controls.MoveToPosition.Forward, false);
	}
}
