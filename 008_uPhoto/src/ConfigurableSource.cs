/// <summary>
/// Holds a Cursor2 configured once from u565 and a source pair, and caches the width and height it
/// reports.
/// </summary>
internal sealed class ConfigurableSource : IBlockTransform
{
    private Cursor2 cursor;

    private readonly int width;

    private readonly int height;

    public ConfigurableSource(bool u565, SourcePair2 sourcePair)
    {
        cursor = new Cursor2();
        cursor.Configure(u565, sourcePair);
        width = cursor.GetWidth();
        height = cursor.GetHeight();
    }
}
