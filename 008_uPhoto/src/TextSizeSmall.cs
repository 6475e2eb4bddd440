/*
 * Title style choice for small text, displayed with its localized name.
 */
using uCoreServices;
using uPhoto;

internal sealed class TextSizeSmall : TitleStyleHolder
{
    internal TextSizeSmall()
    {
        this.TitleSize = TitleTextSize.Small;
    }

    public override string ToString()
    {
        return TR.Settings.Small;
    }
}
