/*
 * A plain user control whose only drawing is a full clear with one solid color. Its styles make
 * the control paint itself opaquely and double-buffered, so nothing but OnPaint fills its area.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using static uCoreServices.Settings;

namespace Calretec.UI;

public class ucPanel_Center : global::System.Windows.Forms.UserControl
{
	private Color m_cBackColor;

	private IContainer components;

	public ucPanel_Center()
	{
		// Read once at construction, with the same value for red, green and blue. For example, an
		// intensity of 40 gives (40, 40, 40). Later changes to the setting do not affect an
		// existing panel.
		m_cBackColor = Color.FromArgb(ProjectSettings.ThumbViewer.BackgroundIntensity, ProjectSettings.ThumbViewer.BackgroundIntensity, ProjectSettings.ThumbViewer.BackgroundIntensity);
		InitializeComponent();
		SetStyle(global::System.Windows.Forms.ControlStyles.UserPaint, true);
		SetStyle(global::System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
		SetStyle(global::System.Windows.Forms.ControlStyles.ResizeRedraw, true);
		// With Opaque set, no background erase happens, so each paint relies on the Clear below to
		// cover the whole area.
		SetStyle(global::System.Windows.Forms.ControlStyles.Opaque, true);
		SetStyle(global::System.Windows.Forms.ControlStyles.DoubleBuffer, true);
		SetStyle(global::System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
		DoubleBuffered = true;
		UpdateStyles();
	}

	protected override void OnPaint(global::System.Windows.Forms.PaintEventArgs e)
	{
		// In the designer a fixed gray is drawn, and the settings-based color is not used.
		if (base.DesignMode)
		{
			e.Graphics.Clear(Color.Gray);
			e.Graphics.Flush();
			return;
		}
		e.Graphics.SmoothingMode = SmoothingMode.HighSpeed;
		e.Graphics.InterpolationMode = InterpolationMode.Default;
		e.Graphics.TextRenderingHint = global::System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
		e.Graphics.Clear(m_cBackColor);
		e.Graphics.Flush();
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
		components = new global::System.ComponentModel.Container();
		base.AutoScaleMode = AutoScaleMode.Font;
	}
}
