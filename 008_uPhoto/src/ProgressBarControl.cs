/*
 * Custom-drawn progress bar with an optional background image, a bar image and a marquee mode. A
 * repeating 50 ms timer drives it; that timer fires off the UI thread, and the UI thread's
 * synchronization context is captured at construction.
 */
using System.Drawing;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using Timer = System.Timers.Timer;

internal sealed partial class ProgressBarControl : StatefulButtonBase
{
	private Image backImage;

	private Image barImage;

	private int progressValue;

	private Timer animationTimer;

	private bool isMarquee;

	private int marqueeOffset;

	private readonly SynchronizationContext syncContext;

	private System.ComponentModel.IContainer components;

	public ProgressBarControl()
	{
		InitializeComponent();
		syncContext = SynchronizationContext.Current;
		animationTimer = new Timer();
		animationTimer.AutoReset = true;
		animationTimer.Interval = 50.0;
		animationTimer.Elapsed += AnimationTimer_Elapsed;
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		e.Graphics.Clear(BackColor);
		if (GetBackImage() != null)
		{
			e.Graphics.DrawImage(GetBackImage(), new Rectangle(0, 0, base.Width, GetBackImage().Height));
		}
		if (!isMarquee)
		{
			// The filled width scales with the percent using integer math. A 200-pixel control at
			// 45 percent draws 200*45/100 = 90 pixels.
			int num = base.Width * GetPercent() / 100;
			if (GetBarImage() != null)
			{
				e.Graphics.DrawImage(GetBarImage(), new Rectangle(0, 0, num, GetBarImage().Height));
				return;
			}
			Brush val = new SolidBrush(ForeColor);
			try
			{
				e.Graphics.FillRectangle(val, new Rectangle(0, 0, num, base.Height));
			}
			finally
			{
				val.Dispose();
			}
		}
		else
		{
			// In marquee mode only a 32-pixel-wide slice of the bar image is drawn, shifted right
			// by marqueeOffset.
			e.Graphics.DrawImage(GetBarImage(), new Rectangle(marqueeOffset, 0, 32, GetBarImage().Height), new Rectangle(0, 0, 32, GetBarImage().Height), GraphicsUnit.Pixel);
		}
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
