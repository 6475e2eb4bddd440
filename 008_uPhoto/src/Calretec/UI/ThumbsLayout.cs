/*
 * Mutable holder of thumbnail grid settings. Defaults are three columns, thumbs of size 160 and a
 * top margin of 8, along with the target view and draw flags.
 */
using Calretec.ViewModels;
using uPhoto.Controls;
namespace Calretec.UI;

public class ThumbsLayout
{
	public int ColumnCount = 3;

	public int RowsInterval = 64;

	public int GroupHeight = 64;

	public int MarginTop = 8;

	public int RowCount;

	public int ThumbSize = 160;

	public Density ThumbSpacing;

	public int MinVisibleThumbnail;

	public int ViewShift;

	public ThumbViewGL View;

	public DrawFlags DrawFlags = new DrawFlags();
}
