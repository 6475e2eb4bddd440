using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Media.Imaging;
using GraphicProcessor;

/// <summary>
/// Writes the program's metadata into a WIC BitmapMetadata: rating, keywords, caption and
/// description through the Windows property policies, face regions as MWG regions in XMP.
/// </summary>
internal abstract class MetadataWriterBase
{
    protected readonly BitmapMetadata metadata;

    protected MetadataWriterBase(BitmapMetadata metadata)
    {
        this.metadata = metadata;
    }

    public void SetRating(int rating)
    {
        metadata.Rating = rating;
    }

    public void SetKeywords(IList<string> keywords)
    {
        metadata.Keywords = new ReadOnlyCollection<string>(keywords);
    }

    /// <summary>
    /// The caption is the title (dc:title), the description the subject text.
    /// </summary>
    public void SetCaption(string caption)
    {
        metadata.Title = caption;
    }

    public void SetDescription(string description)
    {
        metadata.Subject = description;
    }

    /// <summary>
    /// The EXIF date taken (DateTimeOriginal), written through the Windows property policy.
    /// </summary>
    public void SetDateTaken(System.DateTime taken)
    {
        metadata.DateTaken = taken.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Replaces the MWG region list: one named face region per face, its area the face's
    /// normalized centre and size. Only JPEG (/xmp) and TIFF (/ifd/xmp) containers hold it.
    /// </summary>
    public bool SetFaces(IList<MetaData_Face> faces, int width, int height)
    {
        string root = metadata.Format == "jpg" ? "/xmp" : metadata.Format == "tiff" ? "/ifd/xmp" : null;
        if (root == null)
        {
            return false;
        }

        string regions = root + "/mwg-rs:Regions";
        metadata.SetQuery(regions, new BitmapMetadata("xmpstruct"));
        metadata.SetQuery(regions + "/mwg-rs:AppliedToDimensions", new BitmapMetadata("xmpstruct"));
        metadata.SetQuery(regions + "/mwg-rs:AppliedToDimensions/stDim:w", width.ToString(CultureInfo.InvariantCulture));
        metadata.SetQuery(regions + "/mwg-rs:AppliedToDimensions/stDim:h", height.ToString(CultureInfo.InvariantCulture));
        metadata.SetQuery(regions + "/mwg-rs:AppliedToDimensions/stDim:unit", "pixel");
        metadata.SetQuery(regions + "/mwg-rs:RegionList", new BitmapMetadata("xmpbag"));
        for (int i = 0; i < faces.Count; i++)
        {
            string region = regions + "/mwg-rs:RegionList/{ulong=" + i + "}";
            metadata.SetQuery(region, new BitmapMetadata("xmpstruct"));
            metadata.SetQuery(region + "/mwg-rs:Name", faces[i].Name ?? string.Empty);
            metadata.SetQuery(region + "/mwg-rs:Type", "Face");
            metadata.SetQuery(region + "/mwg-rs:Area", new BitmapMetadata("xmpstruct"));
            metadata.SetQuery(region + "/mwg-rs:Area/stArea:x", faces[i].X.ToString(CultureInfo.InvariantCulture));
            metadata.SetQuery(region + "/mwg-rs:Area/stArea:y", faces[i].Y.ToString(CultureInfo.InvariantCulture));
            metadata.SetQuery(region + "/mwg-rs:Area/stArea:w", faces[i].W.ToString(CultureInfo.InvariantCulture));
            metadata.SetQuery(region + "/mwg-rs:Area/stArea:h", faces[i].H.ToString(CultureInfo.InvariantCulture));
            metadata.SetQuery(region + "/mwg-rs:Area/stArea:unit", "normalized");
        }
        return true;
    }

    /// <summary>
    /// EXIF orientation (1 to 8); 1 when the file has none.
    /// </summary>
    public int GetOrientation()
    {
        object value = metadata.ContainsQuery(OrientationQuery) ? metadata.GetQuery(OrientationQuery) : null;
        return value is ushort orientation && orientation >= 1 && orientation <= 8 ? orientation : 1;
    }

    public void SetOrientation(int orientation)
    {
        metadata.SetQuery(OrientationQuery, (ushort)orientation);
    }

    private string OrientationQuery => metadata.Format == "tiff" ? "/ifd/{ushort=274}" : "/app1/ifd/{ushort=274}";
}
