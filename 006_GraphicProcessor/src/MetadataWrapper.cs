/*
 * Gives a BitmapMetadata to MetadataWriterBase with nothing added.
 */
using System.Windows.Media.Imaging;

internal sealed class MetadataWrapper : MetadataWriterBase
{
    public MetadataWrapper(BitmapMetadata metadata) : base(metadata)
    {
    }
}
