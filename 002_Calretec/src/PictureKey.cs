/*
 * Pairs a picture file with a location flag; as a record, keys match when both fields match.
 */
using uStorage.Data;

internal sealed record PictureKey
{
    private readonly PictureFile pictureFile;
    private readonly bool allowedToSetLocation;

    public PictureKey(PictureFile PictureFile, bool AllowedToSetLocation)
    {
        this.pictureFile = PictureFile;
        this.allowedToSetLocation = AllowedToSetLocation;
    }
}
