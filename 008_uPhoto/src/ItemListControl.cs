/*
 * User control that paints a list of items with person photo data, a photo handler and a public
 * SelectedIndex.
 */
using System.Collections.Generic;
using System.Windows.Forms;

internal sealed partial class ItemListControl : UserControl
{
	private List<PersonPhotoInfo> people;

	private List<ListItem> items;

	public int SelectedIndex;

	private PersonPhotoHandler photoHandler;

	private System.ComponentModel.IContainer components;

	private ListItem currentItem;

	public ItemListControl()
	{
		InitializeComponent();
		// With Opaque set, the system skips the background, so the control must paint its whole
		// surface. Double buffering draws it off-screen to avoid flicker, ResizeRedraw repaints on
		// every resize, and UpdateStyles applies the flags at once.
		SetStyle(ControlStyles.ResizeRedraw, true);
		SetStyle(ControlStyles.Opaque, true);
		SetStyle(ControlStyles.DoubleBuffer, true);
		SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
		DoubleBuffered = true;
		UpdateStyles();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
}
