/// <summary>
/// A splitter that paints itself, drawing a background fill and a single vertical line at its left
/// edge.
/// </summary>
sealed class DividerSplitter : System.Windows.Forms.Splitter
{
	private System.Drawing.Color borderColor;

	private System.ComponentModel.IContainer components;

	public int MinimumPosition = -1;

	public int MaximumPosition = -1;

	/// <summary>
	/// The pen is static, so it is made once at type load and shared by all instances. Its colour
	/// is read from the scheme only at that moment.
	/// </summary>
	private static System.Drawing.Pen linePen = new System.Drawing.Pen(SharedServices.ColorScheme.gfa);

	/**
	 <summary>DividerSplitter class constructor.</summary>
	*/
	public DividerSplitter()
	{
		// These styles, together with the empty OnPaintBackground, leave all drawing to OnPaint
		// and skip the system background erase.
		SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
		SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
		SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);
		SetStyle(System.Windows.Forms.ControlStyles.Opaque, true);
		DoubleBuffered = true;
		UpdateStyles();
	}

	/**
	 <summary>Overrides the paint-background event.</summary>
	 <param name="e">Event arguments.</param>
	*/
	protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e) {}

	/**
	 <summary>Overrides the paint event.</summary>
	 <param name="e">Event arguments.</param>
	*/
	protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
	{
		e.Graphics.Clear(BackColor);
		// The line runs from (0,0) to (0,Height), giving one pixel column at x = 0 over the full
		// height.
		e.Graphics.DrawLine(linePen, 0, 0, 0, Height);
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
