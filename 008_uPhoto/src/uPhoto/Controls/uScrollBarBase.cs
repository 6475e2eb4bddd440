/*
 * Holds the shared state for skinned scroll bars: total size, view size and value, which the
 * property setters and SetValue keep within range. Subclasses supply the geometry and rendering
 * through the three abstract methods that OnPaint relies on. Setting the value does not raise the
 * event, so subclasses call SetValue and then RaiseValueChangedEvent themselves.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace uPhoto.Controls
{
	public abstract class uScrollBarBase : WBaseControl
	{
		protected bool mbMouseOver;
		protected Point moMouse_DownPoint;
		protected int miValue_DownPoint;
		private EventHandler mcValueChanged;
		protected int miTotalSize;
		protected int miViewSize;
		protected int miValue;
		protected int miCapDepth;
		protected abstract Bitmap RenderKnob(int KnobHeight, int CapDepth);
		protected abstract void CalcBasicValues(out int EffectiveHeight, out int KnobLength, out int KnobPos);
		protected abstract Bitmap RenderControl();
		public uScrollBarBase()
		{
			miTotalSize = 10;
			miViewSize = 1;
			miValue = 0;
			base.TabStop = false;
		}

		[Category("Action"), Description("Event fires when the Value property changes")]
		public event EventHandler ValueChanged
		{
			// Subscribing retries the combine with CompareExchange until no other thread has
			// replaced the delegate in between, so concurrent add and remove calls do not lose
			// handlers.
			add
			{
				EventHandler handler2;
				EventHandler mcValueChanged = this.mcValueChanged;
				do
				{
					handler2 = mcValueChanged;
					EventHandler handler3 = (EventHandler)Delegate.Combine(handler2, value);
					mcValueChanged = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.mcValueChanged, handler3, handler2);
				}
				while (mcValueChanged != handler2);
			}
			remove
			{
				EventHandler handler2;
				EventHandler mcValueChanged = this.mcValueChanged;
				do
				{
					handler2 = mcValueChanged;
					EventHandler handler3 = (EventHandler)Delegate.Remove(handler2, value);
					mcValueChanged = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.mcValueChanged, handler3, handler2);
				}
				while (mcValueChanged != handler2);
			}
		}
		public int TotalSize
		{
			get
			{
				return miTotalSize;
			}
			set
			{
				// TotalSize is at least 10 and at least one more than ViewSize; setting it to 5
				// with ViewSize 1 stores 10. Assigning Value again clamps it to the new range.
				miTotalSize = Math.Max(value, 10);
				miTotalSize = Math.Max(miTotalSize, miViewSize + 1);
				Value = miValue;
			}
		}

		public int ViewSize
		{
			get
			{
				return miViewSize;
			}
			set
			{
				// ViewSize stays between 1 and TotalSize minus 1.
				miViewSize = Math.Max(1, value);
				miViewSize = Math.Min(miViewSize, miTotalSize - 1);
				Value = miValue;
			}
		}

		public int Value
		{
			get
			{
				return miValue;
			}
			set
			{
				SetValue(value);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// When the view covers nearly everything there is nothing to scroll, so only the
			// background is drawn.
			if (miViewSize >= miTotalSize - 1)
			{
				e.Graphics.Clear(BackColor);
			}
			else
			{
				Bitmap image = RenderControl();
				e.Graphics.DrawImageUnscaled(image, 0, 0);
				image.Dispose();
			}
		}

		protected override void OnMouseUp(MouseEventArgs mevent)
		{
			moState = WButtonState.None;
			base.OnMouseUp(mevent);
			// Runs a move after the pressed state is already cleared, so subclasses treat it as a
			// plain move.
			OnMouseMove(mevent);
			Refresh();
		}

		protected void RaiseValueChangedEvent()
		{
			if (mcValueChanged != null)
			{
				mcValueChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// Clamps the value to the range 0 through TotalSize minus ViewSize: with total 100 and
		/// view 20, 90 becomes 80 and -5 becomes 0. It refreshes the control but raises no event.
		/// </summary>
		protected void SetValue(int value)
		{
			miValue = Math.Max(0, value);
			miValue = Math.Min(miValue, miTotalSize - miViewSize);
			Refresh();
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			mbMouseOver = true;
			Refresh();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			mbMouseOver = false;
			Refresh();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Key events are left unhandled so they pass on to other handlers.
			e.Handled = false;
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			e.Handled = false;
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			e.Handled = false;
		}
	}
}
