using System;
using System.Windows.Forms;

// Written for AlbumCreateDialog (the handler its constructor hooks to each kind's panel): as
// frmNewItem places its panel, a panel whose size changes is kept centred in its parent.
partial class AlbumCreateDialog
{
	private void PanelsToCenter(object sender, EventArgs e)
	{
		if (sender is Control panel && panel.Parent != null)
		{
			panel.Left = (panel.Parent.Width - panel.Width) / 2;
		}
	}
}
