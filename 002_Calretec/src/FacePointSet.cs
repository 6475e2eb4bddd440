/// <summary>
/// Wraps an array of exactly 68 points; any other length makes the constructor throw
/// ArgumentException.
/// </summary>
internal sealed class FacePointSet
{
    private readonly System.Drawing.Point[] points;

    public FacePointSet(System.Drawing.Point[] ids)
    {
        if (ids.Length != 68)
        {
            throw new global::System.ArgumentException(StringDecoder.abk(-1501276497));
        }
        points = ids;
    }
}
