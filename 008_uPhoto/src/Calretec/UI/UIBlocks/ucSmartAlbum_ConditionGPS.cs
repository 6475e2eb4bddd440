/*
 * Edits a smart-album distance condition made of a radius, a unit and a centre point. SetValue
 * fills the unit list from SmartAlbumProvider and loads the given DistanceMeasureValue, which the
 * control keeps. The point picker writes into that object at once, but radius and unit reach it
 * only when SaveValue runs. SetValue must come before GetValue or the picker is used.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using uPhoto.Controls;
using Calretec.UI.UI;
using uStorage.Data.SmartAlbumValues;
using uStorage.SmartAlbums;

namespace Calretec.UI.UIBlocks
{
	public class ucSmartAlbum_ConditionGPS : UserControl
	{
		private DistanceMeasureValue distanceValue;

		private IContainer components;

		private NumericUpDown numRadius;

		private ComboBox cbMeasure;

		private ButtonIOS btnPickPoint;

		private Label lblPoint;

		private Label lblFrom;

		public ucSmartAlbum_ConditionGPS()
		{
			this.InitializeComponent();
		}

		internal DistanceMeasureValue GetValue()
		{
			return this.distanceValue;
		}

		internal void SetValue(DistanceMeasureValue value)
		{
			this.lblFrom.Text = uPhoto.TR.General.from;
			this.distanceValue = value;
			this.cbMeasure.Items.Clear();
			object[] measures = SmartAlbumProvider.SmartAlbum_GetRadiusMeasures().ToArray();
			this.cbMeasure.Items.AddRange(measures);
			// numRadius only accepts 1 to 10000, and a value outside that range throws when it is
			// assigned here.
			this.numRadius.Value = this.distanceValue.Value;
			// Kilometers map to index 0 and any other unit to index 1, the reverse of the mapping
			// in SaveValue.
			this.cbMeasure.SelectedIndex = value.Measure != DistanceMeasure.Kilometers ? 1 : 0;
			this.UpdatePointLabel();
		}

		internal void SaveValue()
		{
			distanceValue.Measure = (cbMeasure.SelectedIndex == 0) ? DistanceMeasure.Kilometers : DistanceMeasure.Miles;
			distanceValue.Value = numRadius.Value;
		}

		private void UpdatePointLabel()
		{
			lblPoint.Text = GraphicProcessor.GPSDecimal.ToStringDegree(this.distanceValue.Point);
		}

		private void btnPickPoint_Click(object sender, EventArgs e)
		{
			frmMapPoint obj = new frmMapPoint();
			obj.Init(this.GetValue().Point);
			if (obj.ShowDialog() == DialogResult.OK)
			{
				// A cancelled map dialog leaves the stored point unchanged.
				this.distanceValue.Point = obj.Model;
				this.UpdatePointLabel();
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// Keeps the button 4 px from the right edge; at width 320 with a 30 px button, Left
			// becomes 286.
			btnPickPoint.Left = this.Width - btnPickPoint.Width - 4;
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
			this.numRadius = new NumericUpDown();
			this.cbMeasure = new ComboBox();
			this.lblPoint = new Label();
			this.lblFrom = new Label();
			this.btnPickPoint = new ButtonIOS();
			((ISupportInitialize)this.numRadius).BeginInit();
			this.SuspendLayout();
			this.numRadius.Font = new Font(jx.byw(-1980278877), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
			this.numRadius.Location = new Point(0, 7);
			this.numRadius.Maximum = new decimal(new int[4] { 10000, 0, 0, 0 });
			this.numRadius.Minimum = new decimal(new int[4] { 1, 0, 0, 0 });
			this.numRadius.Name = jx.byw(-1980293264);
			this.numRadius.Size = new Size(48, 25);
			this.numRadius.TabIndex = 9;
			this.numRadius.Value = new decimal(new int[4] { 1, 0, 0, 0 });
			this.cbMeasure.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbMeasure.DropDownWidth = 100;
			this.cbMeasure.Font = new Font(jx.byw(-1980278877), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
			this.cbMeasure.FormattingEnabled = true;
			this.cbMeasure.Location = new Point(52, 7);
			this.cbMeasure.Name = jx.byw(-1980293350);
			this.cbMeasure.Size = new Size(60, 25);
			this.cbMeasure.TabIndex = 10;
			this.lblPoint.AutoSize = true;
			this.lblPoint.Font = new Font(jx.byw(-1980278877), 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
			this.lblPoint.Location = new Point(160, 12);
			this.lblPoint.Name = jx.byw(-1980293330);
			this.lblPoint.Size = new Size(124, 15);
			this.lblPoint.TabIndex = 19;
			this.lblPoint.Text = jx.byw(-1980293319);
			this.lblFrom.AutoSize = true;
			this.lblFrom.Font = new Font(jx.byw(-1980278877), 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
			this.lblFrom.Location = new Point(120, 10);
			this.lblFrom.Name = jx.byw(-1980279022);
			this.lblFrom.Size = new Size(37, 17);
			this.lblFrom.TabIndex = 20;
			this.lblFrom.Text = jx.byw(-1980293178);
			this.btnPickPoint.AllowDrop = true;
			this.btnPickPoint.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnPickPoint.BackColor = SystemColors.Control;
			this.btnPickPoint.BlueHighlight = false;
			this.btnPickPoint.ColorBorder = Color.FromArgb(55, 55, 55);
			this.btnPickPoint.ColorFrom = Color.FromArgb(252, 252, 252);
			this.btnPickPoint.ColorTo = Color.FromArgb(179, 179, 179);
			this.btnPickPoint.Edge = uPhoto.Controls.ButtonEdge.None;
			this.btnPickPoint.FlatText = false;
			this.btnPickPoint.GroupIndex = 0;
			this.btnPickPoint.HasBorder = true;
			this.btnPickPoint.Image = jm.bwa();
			this.btnPickPoint.ImagePosition = HorizontalAlignment.Left;
			this.btnPickPoint.ImageToLeft = false;
			this.btnPickPoint.Location = new Point(288, 7);
			this.btnPickPoint.Name = jx.byw(-1980293165);
			this.btnPickPoint.Size = new Size(30, 25);
			this.btnPickPoint.TabIndex = 18;
			this.btnPickPoint.Click += btnPickPoint_Click;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.lblFrom);
			this.Controls.Add(this.lblPoint);
			this.Controls.Add(this.btnPickPoint);
			this.Controls.Add(this.cbMeasure);
			this.Controls.Add(this.numRadius);
			this.Name = jx.byw(-1980293138);
			this.Size = new Size(320, 38);
			((ISupportInitialize)this.numRadius).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
