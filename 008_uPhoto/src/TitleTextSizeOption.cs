/*
 * Medium title-size choice; its list text comes from the translated settings string.
 */
using uCoreServices;
using uPhoto;

internal sealed class TitleTextSizeOption : TitleStyleHolder
{
	internal TitleTextSizeOption()
	{
		this.TitleSize = TitleTextSize.Medium;
	}

	public override string ToString()
	{
		return TR.Settings.Medium;
	}
}
