/*
 * Sort selector with a label that opens a context menu offering first-name, last-name and count
 * ordering. It publishes the chosen SortFilter through SortChanged and tracks a canSort flag. It
 * also follows filter changes from the shared DataContext.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using uCoreServices;
using uPhoto;

internal sealed partial class SortMenuControl : FormBase
{
	public EventHandler<SortFilter> SortChanged;

	private SortFilter sortFilter;

	private bool canSort = true;

	private System.ComponentModel.IContainer components;

	private Label sortLabel;

	private ContextMenuStrip sortMenu;

	private ToolStripMenuItem byFirstNameItem;

	private ToolStripMenuItem byLastNameItem;

	private ToolStripMenuItem byCountItem;

	private Label captionLabel;

	public SortMenuControl()
	{
		InitializeComponent();
		// Handlers are wired only outside design mode. All three menu items share one click
		// handler, which gets the clicked item as its sender.
		if (!base.DesignMode)
		{
			DataContext.Instance.OnFilterChange += DataContext_FilterChanged;
			sortLabel.Click += SortLabel_Click;
			sortMenu.Closing += SortMenu_Closing;
			sortMenu.MouseClick += SortMenu_MouseClick;
			byFirstNameItem.Click += SortMenuItem_Click;
			byLastNameItem.Click += SortMenuItem_Click;
			byCountItem.Click += SortMenuItem_Click;
			sortLabel.ForeColor = System.Drawing.Color.LightGray;
		}
	}

	public override void Translate()
	{
		base.Translate();
		byFirstNameItem.Text = TR.General.By_First_Name;
		byLastNameItem.Text = TR.General.By_Last_Name;
		byCountItem.Text = TR.General.By_Count;
		// The label shows the localized word followed by a fixed suffix from the string table.
		sortLabel.Text = TR.General.Sort + StringLookup.ect(1614664785);
	}

	protected override void OnLoad(System.EventArgs e)
	{
		base.OnLoad(e);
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
