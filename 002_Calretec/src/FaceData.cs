using System.Drawing;
using GraphicProcessor;

internal sealed class PictureLayout
{
    private Rectangle bounds;
    private float[] xValues;
    private float[] yValues;

    public int Rows;
    public int Columns;
    public float Scale;
    public float Offset;
    public int Length;

    /// <summary>
    /// The face's vector (its embedding), as the library's face index stores it.
    /// </summary>
    public float[] GetVectorAsNumericsMatrix() => yValues;

    public float[] ToArray() => (float[])yValues?.Clone();

    /// <summary>
    /// The five landmark points as flat x, y pairs.
    /// </summary>
    public float[] GetPoints5() => xValues;
}

internal sealed class FaceLayoutItem
{
    private int index;
    private float score;
    private Rectangle bounds;
    private FivePointShape shape;
}

/// <summary>
/// Bundles the layout, metadata, image bytes and stored face record for one face.
/// </summary>
internal sealed class FaceRecord
{
    internal PictureLayout Region;
    internal MetaData_Face Metadata;
    internal byte[] ImageBytes;
    internal uStorage.Data.Face Face;
}
