/*
 * Mutable layout values for a thumbnail grid; defaults are border 3, 64-by-64 thumbnails, gap 8
 * and maximum width 160, while the other counts start at zero.
 */
using Calretec.UI;
using Calretec.ViewModels;

internal sealed class GridSettings
{
    public int ColumnCount;

    public int BorderWidth = 3;

    public int ThumbWidth = 64;

    public int ThumbHeight = 64;

    public int Gap = 8;

    public Density Density;

    public int Spacing;

    public int MaxWidth = 160;

    public int Margin;

    public uPhoto.Controls.ThumbViewGL ThumbnailOptions;

    public DrawFlags DrawOptions = new DrawFlags();
}
