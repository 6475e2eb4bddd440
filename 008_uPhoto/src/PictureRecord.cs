/*
 * Mutable value type describing one picture entry by name, folder and kind, with an optional
 * length and file object; both constructors set Order to 0.
 */
#pragma warning disable
using uStorage.Data;

internal struct PictureRecord
{
    public string Name;
    public string Folder;
    public PictureKind Kind;
    public long Length;
    public PictureFile Picture;
    public int Order;

    /// <summary>
    /// Short form for entries without size or file data: Length stays 0 and Picture null.
    /// </summary>
    public PictureRecord(string p0, string p1, PictureKind p2)
    {
        this.Name = p0;
        this.Folder = p1;
        this.Kind = p2;
        this.Length = 0L;
        this.Picture = null;
        this.Order = 0;
    }
        
    public PictureRecord(string p0, string p1, PictureKind p2, long p3, PictureFile p4)
    {
        this.Name = p0;
        this.Folder = p1;
        this.Kind = p2;
        this.Length = p3;
        this.Picture = p4;
        this.Order = 0;
    }
}
