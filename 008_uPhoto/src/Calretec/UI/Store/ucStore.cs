/*
 * Empty user control: InitializeComponent only creates a component container and turns off
 * automatic scaling, so it has no child controls or behaviour of its own.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Calretec.BusinessLogic;
namespace Calretec.UI.Store;

public class ucStore : global::System.Windows.Forms.UserControl
{
	private System.ComponentModel.IContainer components;

	public ucStore()
	{
		InitializeComponent();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.components = new global::System.ComponentModel.Container();
		base.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.None;
	}
}
