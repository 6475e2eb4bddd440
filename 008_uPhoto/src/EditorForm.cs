/// <summary>
/// A form that declares a pair of text boxes, a toolbar and several buttons, plus a list for
/// holding buttons. The shown constructor sets none of them up.
/// </summary>
sealed class EditorForm : System.Windows.Forms.Form
{
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.TextBox editTextBox;
	private System.Windows.Forms.Button okButton;
	private System.Windows.Forms.Button cancelButton;
	private System.Windows.Forms.Button browseButton;
	private System.Windows.Forms.TextBox previewTextBox;
	private System.Windows.Forms.Button addButton;
	private System.Windows.Forms.Button removeButton;
	private System.Windows.Forms.ToolStrip toolStrip;
	private System.Windows.Forms.Button closeButton;
	private System.Collections.Generic.List<System.Windows.Forms.Button> buttons = new System.Collections.Generic.List<System.Windows.Forms.Button>();

	/**
	 <summary>EditorForm class constructor.</summary>
	*/
	public EditorForm() {}

	/// <summary>
	/// The container is disposed only when disposing is true and the container exists. The base
	/// form then releases its own resources.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}

		base.Dispose(disposing);
	}
}
