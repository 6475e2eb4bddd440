/*
 * Supplies shared string values, each computed once during static initialization by passing a
 * fixed integer key to jx.byw. The first fourteen fields are readonly; the last five are plain
 * static fields that any code may reassign at run time.
 */
namespace uPhoto.Controls;

public static class FontFamilies
{
	public static readonly string Arial = jx.byw(-1980277312);

	public static readonly string Verdana = jx.byw(-1980273712);

	public static readonly string Tahoma = jx.byw(-1980242296);

	public static readonly string MSSansSerif = jx.byw(-1980242277);

	public static readonly string TrebuchetMS = jx.byw(-1980242272);

	public static readonly string SegoeUI = jx.byw(-1980278630);

	/// <summary>
	/// Chosen once at type initialization: when FontManager.DPIScaleFactor is exactly 1f it gets
	/// the same key as SegoeUISemiboldReal, otherwise the same key as SegoeUI, and a later scale
	/// change does not update it.
	/// </summary>
	public static readonly string SegoeUISemibold = ((FontManager.DPIScaleFactor == 1f) ? jx.byw(-1980278877) : jx.byw(-1980278630));

	public static readonly string SegoeUISymbol = jx.byw(-1980242251);

	public static readonly string SegoeUIBold = jx.byw(-1980242593);

	public static readonly string SegoeUISemiboldReal = jx.byw(-1980278877);

	public static readonly string LucidaSans = jx.byw(-1980277284);

	public static readonly string ComicSans = jx.byw(-1980242589);

	public static readonly string Calibri = jx.byw(-1980242569);

	public static readonly string CalibriBold = jx.byw(-1980242687);

	public static string SegoeFluentIcons = jx.byw(-1980242666);

	public static string PhotosFluentIcons = jx.byw(-1980242627);

	public static string PaintFluentIcons = jx.byw(-1980242469);

	public static string XboxFluentIcons = jx.byw(-1980242462);

	public static string XboxV2FluentIcons = jx.byw(-1980242448);
}
