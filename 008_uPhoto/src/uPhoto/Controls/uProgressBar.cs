using System;
using System.ComponentModel;
using System.Drawing;
using System.Timers;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Timers.Timer;

namespace uPhoto.Controls
{
	/// <summary>
	/// Progress bar that shows a percentage fill, or in marquee mode a 32-pixel slice of the
	/// progress image moving left to right.
	/// </summary>
	public class uProgressBar : WBaseControl
	{
		private Image _Image_Background;
		private Image _Image_Progress;
		private int _Value;
		/// <summary>
		/// Timer to draw the wave animation, This time is a system.timer not winform.timer
		/// </summary>
		private Timer _Timer;
		private bool _Marquue;

		/// <summary>
		/// the moving x position of the wave
		/// </summary>
		private int _MovingX = 0;

		/// <summary>
		/// a call back to restore the context.
		/// </summary>
		private readonly SynchronizationContext syncContext;

		private IContainer components;

		/// <summary>
		/// Create a new instance of <see cref="uProgressBar"/>
		/// </summary>
		public uProgressBar()
		{
			this.InitializeComponent();


			// Captured on the creating thread so that timer ticks, which arrive on pool threads,
			// can repaint on the UI thread. Create this control on the UI thread.
			this.syncContext = SynchronizationContext.Current;
			this._Timer = new System.Timers.Timer();

			//Initialize the Timer
			_Timer.AutoReset = true;
			_Timer.Interval = 50;
			_Timer.Elapsed += this.Timer_Elapsed;
		}

		/// <summary>
		/// Control the backgound image of the ProgressBar control.
		/// </summary>
		public virtual Image Image_Background
		{
			get { return _Image_Background; }
			set { _Image_Background = value; }
		}

		/// <summary>
		/// Control the progress foreground image of the ProgressBar control.
		/// </summary>
		public virtual Image Image_Progress
		{
			get { return _Image_Progress; }
			set { _Image_Progress = value; }
		}

		/// <summary>
		/// Control the value of the ProgressBar control.
		/// </summary>
		public int Value
		{
			get { return _Value; }
			set
			{
				// Value is treated as a percentage when drawn. It is not clamped, so values above
				// 100 paint past the right edge.
				this._Value = value;
				this.Refresh();
			}
		}

		/// <summary>
		/// Control the ProgressBar control in Marquue mode or not.
		/// </summary>
		public bool Marquue
		{
			get { return _Marquue; }
			set
			{
				_Marquue = value;
				// Every assignment restarts the marquee from the left, even when the value has not
				// changed.
				this.StartMarquue();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(BackColor);
			if (Image_Background != null)
				e.Graphics.DrawImage(Image_Background, new Rectangle(0, 0, Width, Image_Background.Height));
			if (!_Marquue)
			{
				// Integer maths: a width of 174 at 50 gives 87 pixels.
				int value = (Width * _Value) / 100;
				if (Image_Progress != null)
					e.Graphics.DrawImage(Image_Progress, new Rectangle(0, 0, value, Image_Progress.Height));
				else
				{
					using (Brush br = new SolidBrush(ForeColor))
					{
						e.Graphics.FillRectangle(br, new Rectangle(0, 0, value, Height));
					}
				}

			}
			else if (Image_Progress != null)
				e.Graphics.DrawImage(Image_Progress, new Rectangle(_MovingX, 0, 32, Image_Progress.Height), new Rectangle(0, 0, 32, Image_Progress.Height), GraphicsUnit.Pixel);
		}

		/// <summary>
		/// Invoke when the marque mode is  turned on or off.
		/// </summary>
		private void StartMarquue()
		{
			if (this._Marquue)
			{
				// Starting one slice-width off the left edge makes the slice slide in rather than
				// appear.
				this._MovingX  = -32;
				this._Timer.Start();
			}
			else
				this._Timer.Stop();
			
			this.Refresh();
		}
		/// <summary>
		/// The event handler to update the wave moving
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Timer_Elapsed(Object sender, ElapsedEventArgs e)
		{
			// Runs on a timer thread: 5 px every 50 ms, wrapping once the slice passes the right
			// edge.
			this._MovingX += 5;
			if (this._MovingX >= this.Width)
			{
				// Restart
				this._MovingX = -32;
			}

			// Invalide
			if (!IsDisposed && !Disposing)
			{
				// Force the UI update to use a post call back that works from any thread and it provide some kind of queue.
				this.syncContext.Post(this.PostCallBack, 0);
			}
		}

		private void RefreshView()
		{
			this.Refresh();
		}

		/// <summary>
		/// Update the UI by the synchronize context.
		/// </summary>
	   
		private void PostCallBack(object state)
	   
		{
		  
			this.RefreshView();

		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			if (disposing && (_Timer != null))
			{
				_Timer.Stop();
				_Timer.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ucProgressBar
			// 
			this.Name = "ucProgressBar";
			this.Size = new System.Drawing.Size(174, 29);
			this.ResumeLayout(false);
		}



		#endregion

	}
}
