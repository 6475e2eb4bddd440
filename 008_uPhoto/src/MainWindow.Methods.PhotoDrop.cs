/*
 * A static loading flag, plus a nullable current thumbnail and preview bitmap.
 */
using System.Drawing;
using uPhoto.Controls;

internal sealed class ThumbnailState {
	internal static bool        IsLoading;
	internal static ThumbInfo?  CurrentThumb;
	internal static Bitmap?     PreviewBitmap;
}
