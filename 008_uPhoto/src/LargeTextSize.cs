/*
 * Title style option that selects the large title size and displays the localized "Large" text.
 */
using uCoreServices;
using uPhoto;

internal sealed class LargeTextSize : TitleStyleHolder
{
	internal LargeTextSize()
	{
		base.TitleSize = TitleTextSize.Large;
	}

	public override string ToString()
	{
		return TR.Settings.Large;
	}
}
